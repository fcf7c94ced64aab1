using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using LORLEVEX.Framework.BuisnessObjects;
using LORLEVEX.Framework.Contracts.BuisnessObjects.AbstractClasses;
using LORLEVEX.Framework.Contracts.UI.Partial.Models;

namespace LORLEVEX.Framework.UI.ViewModels
{
  /// <summary>
  ///   presentation model for a collection in the navigation pane
  /// </summary>
  internal class NavCollectionTreeViewModel : NavItemViewModel
  {
    /// <summary>
    /// The collection model is the single source of the selection state.
    /// </summary>
    private readonly NavCollection m_model;
    /// <summary>
    /// When true, the title gets a trailing "*".
    /// </summary>
    private bool m_addSplat;
    private string m_title;

    internal NavCollectionTreeViewModel(NavCollection model, NavigationPanelViewModel navigationPanel)
      : base(navigationPanel)
    {
      m_model = model;
      m_title = model.Title;
      NavItemViewModelCollection = ToNavViewModels(model.NavItemCollection);
      // This handler clears the splat once the model reports IsOnApply as true.
      m_model.PropertyChanged += new PropertyChangedEventHandler(Model_PropertyChanged);
    }

    /// <summary>
    ///   the presentation model title
    /// </summary>
    public string Title
    {
      // For example, the title "Setup" with the splat on shows as "Setup*".
      get { return m_title + AddSplat(); }
    }

    public override bool IsSelected
    {
      get { return m_model.IsSelected; }
      set { SetIsSelected(value); }
    }

    /// <summary>
    ///   flag for weather or not the splat should be enabled
    /// </summary>
    public bool SplatEnabled
    {
      get { return m_addSplat; }
      set
      {
        m_addSplat = value;
        // Only Title depends on the flag, so that is the one change raised.
        RaisePropertyChanged("Title");
      }
    }

    private void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == "IsOnApply")
      {
        if (m_model.IsOnApply)
        {
          // Applying clears the marker; a false IsOnApply leaves it unchanged.
          SplatEnabled = false;
        }
      }
    }

    /// <summary>
    ///   helper method to toggle the isSelected
    /// </summary>
    /// <param name="isSelected"> are we selected or not</param>
    private void SetIsSelected(bool isSelected)
    {
      // The model keeps the new value even when no workspace exists, but no change is raised in
      // that case.
      m_model.IsSelected = isSelected;

      // don't bother to change workspace if there is no workspace to change to
      if (m_model.ViewModelVm != null)
      {
        RaisePropertyChanged("IsSelected");
        if (isSelected)
        {
          // Deselecting leaves the current workspace where it is.
          NavigationPanelViewModel.Workspace = m_model.ViewModelVm;
        }
      }
    }

    /// <summary>
    ///   converts the list of nav items in list of nav view models
    /// </summary>
    /// <param name="navItemCollection"> the nav items to convert</param>
    /// <returns> the list of nav view models</returns>
    internal ICollection<NavItemViewModel> ToNavViewModels(ICollection<NavItem> navItemCollection)
    {
      var viewModels = new ObservableCollection<NavItemViewModel>();

      // Each child workspace is subscribed here, so a splat on any child marks this collection
      // too.
      foreach (var navItem in navItemCollection)
      {
        var viewModel = navItem.MakeViewModel(NavigationPanelViewModel);
        viewModels.Add(viewModel);

        if (navItem is NavWorkspace)
        {
          (navItem as NavWorkspace).PropertyChanged += new PropertyChangedEventHandler(NavCollectionTreeViewModel_PropertyChanged);
        }
      }

      return viewModels;
    }

    /// <summary>
    /// Carries a workspace's splat over to this collection
    /// </summary>
    private void NavCollectionTreeViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      var workspace = sender as NavWorkspace;
      if (e.PropertyName == "SplatEnabled")
      {
        // The OR means a child can turn the splat on but never off; only applying the collection
        // clears it.
        SplatEnabled |= workspace.SplatEnabled;
      }
    }

    private string AddSplat()
    {
      if (!m_addSplat)
      {
        return string.Empty;
      }
      return "*";
    }
  }
}

/*
 * Forwards every rename of a variable, POU or defined word in a solution to the matching refactor
 * service, in two phases: a pre-rename call while the Name is changing and a post-rename call once
 * it has changed. Subscriptions follow the solution's project collection and each project's
 * element collections, so added items get handlers and removed items lose them. Elements that
 * themselves hold variables have those variable collections hooked too. Each phase is gated by a
 * user setting read from the Visual Studio user-settings registry on every call, and a missing,
 * blank or unreadable setting counts as enabled.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Control;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.Win32;
using TorvaZa.ConnectedComponentsWorkbench;
using CCWUtilities = TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;

namespace SELDALOR.Framework.AutoRenamePackage
{
  public class AcfElementNameChangeListener
  {
    /// <summary>
    /// Registry subkey and value name of the preference that switches automatic reference update on
    /// or off, read by IsAutoRenameReferenceUpdate.
    /// </summary>
    private const string CcwPreferenceDialogRegistryPath = @"DialogPage\SELDALOR.ShellInterop.CCWPreferencesDialog";
    private const string AutomaticReferenceUpdateKey = "AutomaticReferenceUpdate";
    private IVariableRefactorService _refactoringService;
    private IDefinedWordRefactorService _definedWordRefactorService;
    private IPouRefactorService _pouRenameService;
    private IAcfSolution2 _solution;

    #region Constructor

    /// <summary>
    /// Hooks the projects already in the solution, then subscribes to the project collection to
    /// track later additions and removals; with a null solution the services are stored but nothing
    /// is hooked, so no rename is ever forwarded.
    /// </summary>
    public AcfElementNameChangeListener(IAcfSolution2 solution, IVariableRefactorService refactoringService, IPouRefactorService pouRenamingService, IDefinedWordRefactorService definedWordRefactorService)
    {
      _refactoringService = refactoringService;
      _pouRenameService = pouRenamingService;
      _solution = solution;
      _definedWordRefactorService = definedWordRefactorService;

      if (solution != null)
      {
        foreach (IAcfProject p in solution.Projects)
        {
          ListenToProjectCollections(p);
        }
        (solution.Projects as INotifyCollectionChanged).CollectionChanged += Projects_CollectionChanged;
      }
    }

    #endregion

    #region CollectionChanged event handler


    /// <summary>
    /// Only Add and Remove are handled; for Replace, Move or Reset no project is hooked or unhooked
    /// here.
    /// </summary>
    private void Projects_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      switch (e.Action)
      {
        case NotifyCollectionChangedAction.Add:
          foreach (object newItem in e.NewItems)
          {
            IAcfProject newProject = newItem as IAcfProject;

            if (newProject != null)
            {
              ListenToProjectCollections(newProject);
            }
          }
          break;

        case NotifyCollectionChangedAction.Remove:
          foreach (object oldItem in e.OldItems)
          {
            IAcfProject oldProject = oldItem as IAcfProject;

            if (oldProject != null)
            {
              UnlistenToProjectCollections(oldProject);
            }
          }
          break;
      }

    } // Projects_CollectionChanged

    /// <summary>
    /// The handler registered for a collection of T acts only when the sender is a T, then
    /// dispatches by runtime interface in the order variable, POU, defined word, so an element
    /// matching several interfaces reaches only the first service; e.g. a variable from a Variables
    /// collection triggers PreVariableRename with the stored solution.
    /// </summary>
    private void ElementPropertyChanging<T>(object sender, PropertyChangingEventArgs e)
    {
      if (e.PropertyName == "Name" && IsAutoRenameReferenceUpdate())
      {
        if (!(sender is T))
        {
          return;
        }
        IAcfVariable var = sender as IAcfVariable;
        if (var != null)
        {
          _refactoringService.PreVariableRename(var, _solution);
          return;
        }
        IAcfPou pou = sender as IAcfPou;
        if (pou != null)
        {
          _pouRenameService.PrePouRename(pou, _solution);
          return;
        }
        IAcfDefinedWord dw = sender as IAcfDefinedWord;
        if (dw != null)
        {
          _definedWordRefactorService.PreDefinedWordRename(dw, _solution);
          return;
        }
      }
    } // ElementPropertyChanging

    /// <summary>
    /// Mirror of ElementPropertyChanging; the post calls take no solution and rely on what the
    /// matching pre call gathered, which works because PropertyChanging is raised before
    /// PropertyChanged for the same rename.
    /// </summary>
    private void ElementPropertyChanged<T>(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == "Name" && IsAutoRenameReferenceUpdate())
      {
        if (!(sender is T))
        {
          return;
        }
        IAcfVariable var = sender as IAcfVariable;
        if (var != null)
        {
          _refactoringService.PostVariableRename(var);
          return;
        }
        IAcfPou pou = sender as IAcfPou;
        if (pou != null)
        {
          _pouRenameService.PostPouRename(pou);
          return;
        }
        IAcfDefinedWord dw = sender as IAcfDefinedWord;
        if (dw != null)
        {
          _definedWordRefactorService.PostDefinedWordRename(dw);
          return;
        }
      }
    } // ElementPropertyChanged

    /// <summary>
    /// Traced cases: value "False" gives false, "true" gives true, a missing subkey or a blank
    /// value gives true, an unparseable value such as "yes" makes TryParse fail and leave false,
    /// and any exception gives true.
    /// </summary>
    private bool IsAutoRenameReferenceUpdate()
    {
      try
      {
        using (RegistryKey ccwRoot = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_UserSettings))
        {
          using (RegistryKey optionsStore = ccwRoot.OpenSubKey(CcwPreferenceDialogRegistryPath, false))
          {
            if (optionsStore != null)
            {
              string autoRenameValue = (string)optionsStore.GetValue(AutomaticReferenceUpdateKey);
              if (string.IsNullOrWhiteSpace(autoRenameValue))
              {
                return true;
              }
              bool isAutoRenameReferenceUpdate;
              bool.TryParse(autoRenameValue, out isAutoRenameReferenceUpdate);
              return isAutoRenameReferenceUpdate;
            }
          }
        }
        return true;
      }
      catch (Exception)
      {
        // ignored default action taken auto rename of references is on
        return true;
      }
    }

    #endregion

    #region Listen to collection changes

    /// <summary>
    /// Variables and POUs come from the project's resource, defined words from its CamProject; if
    /// no resource is found, nothing in the project is hooked.
    /// </summary>
    private void ListenToProjectCollections(IAcfProject project)
    {
      IAcfResource resource = CCWUtilities.AcfUtil.GetResource(project);
      if (resource != null)
      {
        ListenToCollection<IAcfVariable>((resource as IAcfVariableCollectionProvider).Variables);
        ListenToCollection<IAcfPou>((resource as IAcfPouCollectionProvider).Pous);
        ListenToCollection<IAcfDefinedWord>((project.CamProject as IAcfDefinedWordCollectionProvider).DefinedWords);
      }
    }

    /// <summary>
    /// Must mirror ListenToProjectCollections exactly so that the same handlers, with the same T,
    /// are removed.
    /// </summary>
    private void UnlistenToProjectCollections(IAcfProject project)
    {
      IAcfResource resource = CCWUtilities.AcfUtil.GetResource(project);
      if (resource != null)
      {
        UnlistenToCollection<IAcfVariable>((resource as IAcfVariableCollectionProvider).Variables);
        UnlistenToCollection<IAcfPou>((resource as IAcfPouCollectionProvider).Pous);
        UnlistenToCollection<IAcfDefinedWord>((project.CamProject as IAcfDefinedWordCollectionProvider).DefinedWords);
      }
    }

    /// <summary>
    /// Existing elements are hooked first, then the collection event covers elements added later;
    /// unhooking works because delegates built from the same method and target compare equal.
    /// </summary>
    private void ListenToCollection<T>(IAcfCollection collection)
    {
      ListenToAllElements<T>(collection as IEnumerable);
      (collection as INotifyCollectionChanged).CollectionChanged += CollectionChanged<T>;
    }

    private void UnlistenToCollection<T>(IAcfCollection collection)
    {
      UnlistenToAllElements<T>(collection as IEnumerable);
      (collection as INotifyCollectionChanged).CollectionChanged -= CollectionChanged<T>;

    } // UnlistenToCollection

    /// <summary>
    /// Handles NewItems and OldItems separately, so a Replace hooks the new items and unhooks the
    /// old ones, while a Reset carries neither and changes nothing.
    /// </summary>
    private void CollectionChanged<T>(object sender, NotifyCollectionChangedEventArgs e)
    {
      if (e.NewItems != null)
      {
        ListenToAllElements<T>(e.NewItems);
      }
      if (e.OldItems != null)
      {
        UnlistenToAllElements<T>(e.OldItems);
      }
    } // CollectionChanged 

    /// <summary>
    /// Each element gets both the changing and changed handlers; an element that provides
    /// variables, such as a POU, also has its own variable collection hooked with T fixed to
    /// IAcfVariable whatever the outer T is.
    /// </summary>
    private void ListenToAllElements<T>(IEnumerable elements)
    {
      foreach (IAcfElement element in elements)
      {
        (element as INotifyPropertyChanged).PropertyChanged += new PropertyChangedEventHandler(ElementPropertyChanged<T>);
        (element as INotifyPropertyChanging).PropertyChanging += new PropertyChangingEventHandler(ElementPropertyChanging<T>);

        IAcfVariableCollectionProvider collecionProvider = element as IAcfVariableCollectionProvider;
        if (collecionProvider != null)
        {
          ListenToCollection<IAcfVariable>(collecionProvider.Variables);
        }
      }
    } // ListenToAllElements

    // Unhook event handlers
    private void UnlistenToAllElements<T>(IEnumerable elements)
    {
      // Removing a freshly built delegate detaches the earlier one because delegate equality
      // compares method and target, not instance.
      foreach (IAcfElement element in elements)
      {
        (element as INotifyPropertyChanged).PropertyChanged -= new PropertyChangedEventHandler(ElementPropertyChanged<T>);
        (element as INotifyPropertyChanging).PropertyChanging -= new PropertyChangingEventHandler(ElementPropertyChanging<T>);

        IAcfVariableCollectionProvider collecionProvider = element as IAcfVariableCollectionProvider;
        if (collecionProvider != null)
        {
          UnlistenToCollection<IAcfVariable>(collecionProvider.Variables);
        }
      }
    } // UnlistenToAllElements

    #endregion
  }
}

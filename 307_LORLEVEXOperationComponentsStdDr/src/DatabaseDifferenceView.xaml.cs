/*
 * Backs a dialog that picks which language databases to create. The constructor builds a tickable
 * list from the available and default languages. When a reset is required, it also follows the
 * device's running state so the header, icon and reset text stay current. Switching custom mode
 * swaps between that list and the defaults, and each language's change notice re-raises the
 * derived properties. After the user finishes, GetDatabasesToCreate reads the final choice. A
 * small base class for grid view models sits alongside.
 */
using LORLEVEX.Model.StdDrive;
using LORLEVEX.OperationComponents.Classes;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace LORLEVEX.OperationComponents.StdDrive
{
  /// <summary>
  /// DataGridObjects returns null here until a subclass overrides it, and the property column
  /// header defaults to a resource string.
  /// </summary>
  public abstract class BaseDataGridViewModel : DifferenceSelection
  {
    public virtual string PropertyHeader { get; } = Properties.Resources.Compare_Property;
    public BaseDataGridViewModel(DeviceSources availableSources, DeviceSources selectedSource = DeviceSources.Device) : base(availableSources, selectedSource) { }
    public virtual IEnumerable<DataGridDisplayObject> DataGridObjects { get; }
  }

  public class CreateDatabaseViewModel : ProcessDialogUserInput
  {
    /// <summary>
    /// Raw user choice. The public getter also requires custom selection to be supported, so a
    /// running device that forbids it hides a true value without clearing it.
    /// </summary>
    private bool m_isCustomLanguagesSelected;
    public bool IsResetRequired
    {
      get
      {
        // With no reset pending there is nothing to warn about. Otherwise a reset is needed only
        // if some ticked language differs from the current one: current English with English and
        // French ticked gives true.
        if (!m_createDatabases.IsResetRequired)
        {
          return false;
        }

        var languages = InstallLanguages;
        if (languages == null) { return false; }
        return languages.Where(l => l.LanguageSelected)
          .Any(language => language.Language != m_createDatabases.CurrentLanguage);
      }
    }
    public Icon ResetIcon { get; private set; }
    public string ResetText { get; private set; }
    public ICommand CreateDatabaseCommand { get; private set; }
    public ICommand CancelCommand { get; private set; }
    public bool? IsAllDatabasesSelected
    {
      get
      {
        return IsDatabasesSelected();
      }
      set
      {
        SelectAllDatabases(value.HasValue);
        RaisePropertyChanged(nameof(IsAllDatabasesSelected));
      }
    }

    /// <summary>
    /// False only when a reset is pending and the device is running, in which case only the current
    /// language can be built.
    /// </summary>
    public bool IsCustomLanguageSelectionSupported => !m_createDatabases.IsResetRequired || !m_runningDevice.IsRunning;
    public bool IsCustomLanguagesSelected
    {
      get => m_isCustomLanguagesSelected && IsCustomLanguageSelectionSupported;
      set
      {
        m_isCustomLanguagesSelected = value;
        // SetData runs before the notifications so the header and reset state are read against the
        // rebuilt or detached list.
        SetData();
        RaisePropertyChanged(nameof(IsResetRequired));
        RaisePropertyChanged(nameof(DatabaseHeaderText));
        RaisePropertyChanged(nameof(IsCustomLanguagesSelected));
      }
    }

    private void SetData()
    {
      // Reads the getter, not the field, so an unsupported custom mode falls back to ResetData.
      var function = IsCustomLanguagesSelected ? (Action)CreateCustomDatabaseSelections : ResetData;
      function();
    }

    private void ResetData()
    {
      // Detaches the per-language handlers so the kept list stops raising this view model's
      // notices. The list itself stays in place.
      InstallLanguages.ForEach(x => x.PropertyChanged -= InstallSelection_PropertyChanged);
      ExpanderText = Properties.Resources.CreateDatabase_ChooseLanguages;
      RaisePropertyChanged(nameof(ExpanderText));
    }

    private readonly ICreateDatabases m_createDatabases;
    private readonly IDevice m_runningDevice;
    /// <summary>
    /// Joins with the culture's list separator plus a space, so with a comma separator, defaults A
    /// and B give the created text followed by "A, B".
    /// </summary>
    private string CreateDefaultHeaderText() => Properties.Resources.CreateDatabase_WillBeCreated +
                                                String.Join(CultureInfo.CurrentCulture.TextInfo.ListSeparator + " ",
                                                  m_createDatabases.DefaultLanguages.Select(a =>
                                                    StdDriveHelper.ToLocalString(a)));

    private void CreateCustomDatabaseSelections()
    {
      // Each call builds a fresh list with fresh subscriptions, so earlier ticks are lost and the
      // defaults are pre-ticked again.
      InstallLanguages = CreateCustomLanguageList();
      ExpanderText = Properties.Resources.CreateDatabase_UseDefaults;
      RaisePropertyChanged(nameof(ExpanderText));
      RaisePropertyChanged(nameof(InstallLanguages));
      RaisePropertyChanged(nameof(IsAllDatabasesSelected));
    }

    private List<InstallLanguage> CreateCustomLanguageList()
    {
      var allLanguages = m_createDatabases.AvailableLanguages;
      var defaultLanguages = m_createDatabases.DefaultLanguages;
      var list = new List<InstallLanguage>();
      foreach (var language in allLanguages)
      {
        // Pre-ticks a language when it is also among the defaults.
        var item = new InstallLanguage(language, defaultLanguages.Contains(language));
        item.PropertyChanged += InstallSelection_PropertyChanged;
        list.Add(item);
      }
      return list;
    }
    private void InstallSelection_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      RaisePropertyChanged(nameof(IsCreateDatabaseEnabled));
      RaisePropertyChanged(nameof(IsAllDatabasesSelected));
      RaisePropertyChanged(nameof(IsResetRequired));
      RaisePropertyChanged(nameof(IsCustomLanguagesSelected));

    }

    private void SelectAllDatabases(bool selectLanguage)
    {
      foreach (InstallLanguage language in InstallLanguages)
      {
        language.LanguageSelected = selectLanguage;
      }
    }

    ///<return> true if all the languages are selected, false if none are, null if they are mixed</return>
    private bool? IsDatabasesSelected()
    {
      // Starts null, takes the first item's value, and resets to null at the first mismatch. So
      // [on, on] gives true, [on, off] gives null, and an empty or missing list gives null.
      bool? retVal = null;
      if (InstallLanguages.IsNotNull())
      {
        foreach (InstallLanguage language in InstallLanguages)
        {
          if (retVal == null) { retVal = language.LanguageSelected; }
          if (retVal != language.LanguageSelected)
          {
            retVal = null;
            break;
          }
        }
      }
      return retVal;
    }
    /// <summary>
    /// Disabled only when every language is unticked. An empty list yields null and stays enabled.
    /// </summary>
    public bool IsCreateDatabaseEnabled => IsDatabasesSelected() != false; //use != to avoid accidently checking null == true which could lead to unexpected behavior
    public string DatabaseHeaderText => GetHeaderText();
    private string GetHeaderText()
    {
      // Same priority as GetDatabasesToCreate: custom list first, then the current language when
      // custom choice is blocked, else the defaults.
      if(IsCustomLanguagesSelected)
      {
        return Properties.Resources.CreateDatabase_CreateLanguagesForDatabaseCreation;
      }
      else if(!IsCustomLanguageSelectionSupported)
      {
        return Properties.Resources.CreateDatabase_WillBeCreated + StdDriveHelper.ToLocalString(m_createDatabases.CurrentLanguage);
      }
      return CreateDefaultHeaderText();
    }
    public List<InstallLanguage> InstallLanguages { get; private set; }
    public string ExpanderText { get; private set; } = Properties.Resources.CreateDatabase_ChooseLanguages;

    public CreateDatabaseViewModel(ICreateDatabases databases, IDevice device)
    {
      m_createDatabases = databases;
      m_runningDevice = device;
      ResetIcon = m_runningDevice.IsRunning ? SystemIcons.Information : SystemIcons.Warning;
      ResetText = m_runningDevice.IsRunning ? Properties.Resources.CreateDatabase_CannotResetDatabases : Properties.Resources.CreateDatabase_Reset;


      if (m_createDatabases.IsResetRequired)//Attach a running device handler if we need to reset the databases.
      {
        m_runningDevice.DeviceRunning += Device_DeviceRunning;
        // Called once directly to align the header, icon and text with the present running state.
        // The event args are not read.
        Device_DeviceRunning(this, null);
      }

      // Both commands detach the running handler before passing the input on, so the dialog stops
      // reacting to the device afterwards.
      CreateDatabaseCommand = new RelayCommand(a => { m_runningDevice.DeviceRunning -= Device_DeviceRunning; ProcessUserInput(UserInput.Finish); });
      CancelCommand = new RelayCommand(a => { m_runningDevice.DeviceRunning -= Device_DeviceRunning; ProcessUserInput(UserInput.Cancel); });
      // Builds the list up front so selection state exists before custom mode is chosen, then
      // restores the expander text that this call switched to the defaults prompt.
      CreateCustomDatabaseSelections();
      ExpanderText = Properties.Resources.CreateDatabase_ChooseLanguages;
    }
    public List<StdDriveLanguage> GetDatabasesToCreate()
    {
      if (IsCustomLanguagesSelected)
      {
        return InstallLanguage.GetLanguages(InstallLanguages);
      }
      else if (IsCustomLanguageSelectionSupported)
      {
        return m_createDatabases.DefaultLanguages.ToList();
      }
      // Reached only when a reset is pending on a running device, so only the current language is
      // created.
      return new List<StdDriveLanguage>() { m_createDatabases.CurrentLanguage };
    }

    private void Device_DeviceRunning(object sender, PortCheckBoxes e)
    {
      ResetIcon = m_runningDevice.IsRunning ? SystemIcons.Information : SystemIcons.Warning;
      ResetText = m_runningDevice.IsRunning ? Properties.Resources.CreateDatabase_CannotResetDatabases : Properties.Resources.CreateDatabase_Reset;
      RaisePropertyChanged(nameof(DatabaseHeaderText));
      RaisePropertyChanged(nameof(ResetIcon));
      RaisePropertyChanged(nameof(ResetText));
      RaisePropertyChanged(nameof(IsCustomLanguageSelectionSupported));
      RaisePropertyChanged(nameof(IsCustomLanguagesSelected));
      RaisePropertyChanged(nameof(IsResetRequired));
    }
  }
}

/*
 * Exposes one Isa5Resource to a property grid, reading from and writing through to the wrapped
 * _element. Most setters follow one pattern: assign to _element and, if the password prompt is
 * cancelled, let Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow decide whether the
 * cancellation is rethrown or swallowed. GetProperties builds extra dynamic entries keyed by
 * strings, and GetValue and SetValue answer only the keys that match those strings, so a key
 * renamed in one place must change in all three. Target data comes from the parent configuration's
 * Info cast to a target. The nested converters pair enum values with localized labels for
 * drop-down lists.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ZalveLia.Acf.DeviceManagement;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.ComponentModel.TypeConverters;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.ObviFen.Utilities;
using ZalveLia.ObviFen.ComponentModel.TypeConverters;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.ComponentModel.TypeConverters;

namespace ZalveLia.ObviFen.Viewpoints.Properties
{
  using Viewpoints = ZalveLia.ObviFen.Globalization.Viewpoints;

  ///<summary>
  /// Represents the 'global' part of a resource.
  ///</summary>
  public class Resource : Symbolic<Isa5Resource>, ITypeProxyProperties
  {
    /// <summary>
    /// Simulator.
    /// </summary>
    private const string SIMULATOR = "SIMULATOR";

    /// <summary>
    /// Custom Field prefix.
    /// </summary>
    private const string CUSTOM_FIELD_PREFIX = "CF_";

    /// <summary>
    /// Last modification date property name.
    /// </summary>
    private const string PropLastModificationDate = "LastModificationDate";

    /// <summary>
    /// Compilation property name.
    /// </summary>
    private const string PropIsCompilationUpToDate = "IsCompilationUpToDate";

    /// <summary>
    /// Compilation version number.
    /// </summary>
    private const string PropCompilationVersionNumber = "CompilationVersionNumber";

    /// <summary>
    /// Show Last Modification entry in the settings.
    /// </summary>
    private const string settingShowLastModificationDate = "ShowLastModificationDate";

    /// <summary>
    /// Show Compilation up to date entry in the settings.
    /// </summary>
    private const string settingShowIsCompilationUpToDate = "ShowIsCompilationUpToDate";

    /// <summary>
    /// Show Compilation version number entry in the settings.
    /// </summary>
    private const string settingShowCompilationVersionDate = "ShowCompilationVersionDate";

    /// <summary>
    /// Avoid showing the error message if loading the settings fail
    /// </summary>
    private static bool errorReadingSettings;

    ///<summary>
    /// <see cref="Isa5Viewpoint.GetClassName"/>
    ///</summary>
    public override string GetClassName()
    {
      // Fills the localized class-name template with the element's name.
      return string.Format(Viewpoints.ClassNameResource, _element.Name);
    }

    /// <summary>
    /// Creates the target parameters for the resource.
    /// </summary>
    /// <returns>List of parameters</returns>
    private List<OemParameterValue> CreateTransitionalParameterValues()
    {
      // When the parent is not a configuration there is no target to take parameters from, so the
      // caller gets null rather than a list.
      IIsa5Configuration config = _element.Parent as IIsa5Configuration;
      if (config == null)
      {
        return null;
      }

      // Info is cast directly, so a configuration whose Info is not an IIsa5Target throws
      // InvalidCastException here.
      var targetParameters = ((IIsa5Target)config.Info).ResourceTargetParameters;
      // Locks the shared SyncRoot so the target's parameter collection cannot change while it is
      // enumerated. The query below is lazy and only runs when it is copied into the List inside
      // this lock.
      lock (targetParameters.SyncRoot)
      {
        // Hidden parameters are filtered out before the join, so they never reach the grid even
        // when the resource stores a value for them.
        IEnumerable<IIsa5ResourceTargetParameter> parameters = targetParameters.Where(v => v.Access != Isa5Access.Hidden);
        // This is a left outer join. Each visible parameter yields one entry per stored value
        // whose OemParameter matches it, or a single entry with the parameter's Default when none
        // matches. Example: visible A and B, with a stored value 5 only for A, gives [A=5,
        // B=B.Default].
        IEnumerable<OemParameterValue> parameterValue =
          from IIsa5ResourceTargetParameter parameter in parameters
          //Perform a left outer join - include all target param
          join IIsa5ResourceTargetParameterValue result in _element.ResourceTargetParameterValues
          on parameter equals result.OemParameter into outer
          from result2 in outer.DefaultIfEmpty()
          select new OemParameterValue(parameter, result2 == null ? parameter.Default : result2.Value);

        // Copying into a List forces the query to run while the lock is still held.
        return new List<OemParameterValue>(parameterValue);
      }
    }

    #region Browsable

    ///<summary>
    /// Returns an array of parameters to be displayed in the property editor. 
    ///</summary>
    [SRIsa5.Description("ResourceTargetParametersDescription")]
    [SRIsa5.Category("CategoryInfo")]
    [SRIsa5.DisplayName("ResourceTargetParameters")]
    [Editor(typeof(ResourceTargetParameterValueCollectionEditor), typeof(UITypeEditor))]
    public ReadOnlyCollection<OemParameterValue> TargetParameters
    {
      get
      {
        // The list is rebuilt on every read, so the grid always shows current stored values merged
        // with defaults. Edits go through ResourceTargetParameterValueCollectionEditor.
        List<OemParameterValue> values = CreateTransitionalParameterValues();
        return values.AsReadOnly();
      }
    }

    ///<summary>
    /// View of the comment for a resource.
    ///</summary> 
    [SRIsa5.Category("CategoryInfo")]
    [SRIsa5.Description("CommentElement")]
    [SRIsa5.DisplayName("Comment")]
    public virtual string Comment
    {
      get
      {
        return _element.Comment;
      }
      set
      {
        // This try/catch is the shared setter pattern. The write may raise a password prompt, and
        // cancelling that prompt raises Isa5PasswordPromptCanceledByUserException.
        try
        {
          _element.Comment = value;
        }
        catch (Isa5PasswordPromptCanceledByUserException)
        {
          // When the helper returns true the cancellation is rethrown to the grid. When it returns
          // false the exception is swallowed and the setter returns normally.
          if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_element))
          {
            throw;
          }
        }
      }
    }

    ///<summary>
    /// View of the documentation for a resource.
    ///</summary>
    [SRIsa5.DisplayName("Description")]
    [SRIsa5.Category("CategoryInfo")]
    [SRIsa5.Description("DescriptionElement")]
    public virtual ZalveLia.Workbench.RtfText.RtfText Documentation
    {
      get
      {
        // Each read wraps the current text in a new RtfText together with a callback that writes
        // back to _element.Documentation. Edits made through the returned object therefore reach
        // the element without a property setter.
        return new ZalveLia.Workbench.RtfText.RtfText(_element.Documentation, s => _element.Documentation = s);
      }
    }

    ///<summary>
    /// View of the resource resource number.
    ///</summary>
    [SRIsa5.Description("ResourceNumberDescription")]
    [SRIsa5.Category("CategoryInfo")]
    [SRIsa5.DisplayName("ResourceNumber")]
    public virtual int Number
    {
      get
      {
        return _element.Number;
      }
      set
      {
        try
        {
          _element.Number = value;
        }
        catch (Isa5PasswordPromptCanceledByUserException)
        {
          if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_element))
          {
            throw;
          }
        }
      }
    }


    ///<summary>
    /// View of the resource path.
    ///</summary>
    [SRIsa5.DisplayName("Path")]
    [SRIsa5.Category("CategoryInfo")]
    [SRIsa5.Description("PathElement")]
    public virtual string Path
    {
      get
      {
       // Resolves the resource's path through the local file-system binding and shows the full
       // name.
       return _element.GetFileSystemPath(Acf.Core.Authoring.AcfFileSystemBindingKind.Local).FullName;
      }
    }
    
    ///<summary>
    /// View of the initial task in the resource.
    ///</summary>
    [SRIsa5.Description("TaskNameDescription")]
    [SRIsa5.Category("CategoryInfo")]
    [SRIsa5.DisplayName("TaskName")]
    public virtual string TaskName
    {
      get
      {
        // Shows only the first entry of Tasks, whatever other tasks the resource holds.
        return _element.Tasks[0].Name;
      }
    }

    ///<summary>
    /// View of the amount of code memory use in one resource.
    ///</summary>
    [SRIsa5.Description("MemoryUsageCodeDescription")]
    [SRIsa5.Category("CategoryInfo")]
    [SRIsa5.DisplayName("MemoryUsageCode")]
    public virtual uint? MemoryUsageByCode
    {
      get
      {
        // The value is nullable and null is passed through to the grid unchanged. The same holds
        // for the data and retain readings below.
        return _element.MemoryUsageByCode;
      }
    }

    ///<summary>
    /// View of the amount of data memory use in one resource.
    ///</summary>
    [SRIsa5.Description("MemoryUsageDataDescription")]
    [SRIsa5.Category("CategoryInfo")]
    [SRIsa5.DisplayName("MemoryUsageData")]
    public virtual uint? MemoryUsageByData
    {
      get
      {
        return _element.MemoryUsageByData;
      }
    }

    ///<summary>
    /// View of the amount of retained memory use in one resource.
    ///</summary>
    [SRIsa5.Description("MemoryUsageRetainDescription")]
    [SRIsa5.Category("CategoryInfo")]
    [SRIsa5.DisplayName("MemoryUsageRetain")]
    public virtual uint? MemoryUsageByRetain
    {
      get
      {
        return _element.MemoryUsageByRetain;
      }
    }

    ///<summary>
    /// View of password protection state for a resource.
    ///</summary>
    [SRIsa5.Description("IsPasswordProtectedDescription")]
    [SRIsa5.Category("CategoryInfo")]
    [SRIsa5.DisplayName("IsPasswordProtected")]
    public virtual bool IsPasswordProtected
    {
      get
      {
         // Guards against a missing element, so this reads false instead of throwing.
         return _element != null && _element.IsPasswordProtected;
      }
    }

    ///<summary>
    /// Property to manage the Execution mode of the Resource T.O.R. 
    ///</summary>
    [SRIsa5.Description("ExecutionModeDescription")]
    [SRIsa5.DisplayName("ExecutionMode")]
    [SRIsa5.Category("CategorySettings")]
    [TypeConverter(typeof(Isa5ExecutionModeConverter))]
    public virtual Isa5ExecutionMode ExecutionMode
    {
      get
      {
        // Display text for each mode comes from the nested Isa5ExecutionModeConverter named in the
        // TypeConverter attribute.
        return _element.ExecutionMode;
      }
      set
      {
        try
        {
          _element.ExecutionMode = value;
        }
        catch (Isa5PasswordPromptCanceledByUserException)
        {
          if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_element))
          {
            throw;
          }
        }
      }
    }
    

    ///<summary>
    /// View of the trigger cycle check box value.
    ///</summary>
    [SRIsa5.Description("TriggerCyclesDescription")]
    [SRIsa5.DisplayName("TriggerCycles")]
    [SRIsa5.Category("CategorySettings")]
    public virtual bool IsTriggeringgCycles
    {
      get
      {
        return _element.IsTriggeringgCycles;
      }
      set
      {
        try
        {
          _element.IsTriggeringgCycles = value;
        }
        catch (Isa5PasswordPromptCanceledByUserException)
        {
          if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_element))
          {
            throw;
          }
        }
      }
    }

    ///<summary>
    /// View of the cycle time.
    ///</summary>
    [SRIsa5.Description("CycleTimingDescription")]
    [SRIsa5.Category("CategorySettings")]
    [SRIsa5.DisplayName("CycleTiming")]
    public virtual double CycleTime
    {
      get
      {
        return _element.CycleTime;
      }
      set
      {
        try
        {
          // Only values below 65536 are stored. The cast truncates toward zero, so 12.7 is stored
          // as 12, and checked makes a negative value outside the int range throw
          // OverflowException rather than wrap.
          if (value < 65536)
          {
            _element.CycleTime = checked((int)value);
          }
          else
          {
            // For 65536 or more the assignment is skipped and only a warning box is shown, so the
            // element keeps its current cycle time.
            MessageBox.Show(Viewpoints.CycleTimingOutOfRange, Viewpoints.CycleTiming, MessageBoxButtons.OK, MessageBoxIcon.Warning);
          }
        }
        catch (Isa5PasswordPromptCanceledByUserException)
        {
          if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_element))
          {
            throw;
          }
        }
      }
    }

    ///<summary>
    /// View of the detect error option value
    ///</summary>
    [SRIsa5.DisplayName("DetectErrors")]
    [SRIsa5.Category("CategorySettings")]
    [SRIsa5.Description("DetectErrorsDescription")]
    public virtual bool DetectErrors
    {
      get
      {
        return _element.IsDetectingErrors;
      }
      set
      {
        try
        {
          _element.IsDetectingErrors = value;
        }
        catch (Isa5PasswordPromptCanceledByUserException)
        {
          if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_element))
          {
            throw;
          }
        }
      }
    }

    ///<summary>
    /// View of the number of stored errors in the resource.
    ///</summary>
    [SRIsa5.Category("CategorySettings")]
    [SRIsa5.Description("NbStoredErrorsDescription")]
    [SRIsa5.DisplayName("NbStoredErrors")]
    public virtual int NbStErrors
    {
      get
      {
        return _element.NumberOfStoredErrors;
      }
      set
      {
        try
        {
          // Same write-through pattern; the grid passes the int as typed and no range check is
          // done here.
          _element.NumberOfStoredErrors = value;
        }
        catch (Isa5PasswordPromptCanceledByUserException)
        {
          if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_element))
          {
            throw;
          }
        }
      }
    }

    ///<summary>
    /// Property to manage the Behavior T.O.R. 
    ///</summary>
    [SRIsa5.DisplayName("OnlineBehavior")]
    [SRIsa5.Description("OnlineBehaviorDescription")]
    [SRIsa5.Category("CategorySettings")]
    [TypeConverter(typeof(Converters.Isa5OnlineBehaviorConverter))]
    public virtual AcfOnlineBehavior OnlineBehavior
    {
      get
      {
        return _element.OnlineBehavior;
      }
      set
      {
        try
        {
          _element.OnlineBehavior = value;
        }
        catch (Isa5PasswordPromptCanceledByUserException)
        {
          if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_element))
          {
            throw;
          }
        }
      }
    }

    ///<summary>
    /// View Combo box. Property to set/get the cycle units of the selected resource.
    ///</summary>
    [SRIsa5.Category("CategorySettings")]
    [SRIsa5.Description("CycleTimeUnitsDescription")]
    [SRIsa5.DisplayName("CycleTimeUnits")]
    public virtual CustomEnum CycleTimeUnits
    {
      get
      {
        // The option list is rebuilt on each read. "ms" is always offered, while "µs" is added
        // only when the current target features micro cycle time.
        CustomEnum cycleTimeEnumConverter = new CustomEnum();
        cycleTimeEnumConverter.AddValue(EnumCycleTimeUnits.ms.ToString(), null);
        if (_element.IsCurrentTargetFeaturingMicroCycleTime())
        {
          cycleTimeEnumConverter.AddValue(EnumCycleTimeUnits.µs.ToString(), null);
        }
        // Selects the element's current unit by its enum name, the same text the setter matches
        // against.
        cycleTimeEnumConverter.SelectedText = _element.CycleTimeUnits.ToString();
        return cycleTimeEnumConverter;
      }
      set
      {
        try
        {
          CustomEnum customEnum = value;
          // A null value is ignored and the units stay as they are.
          if (customEnum != null)
          {
            // The unit is matched by selected text. Any text other than the two enum names leaves
            // the units unchanged.
            if (customEnum.SelectedText == EnumCycleTimeUnits.ms.ToString())
            {
              _element.CycleTimeUnits = EnumCycleTimeUnits.ms;
            }
            else if (customEnum.SelectedText == EnumCycleTimeUnits.µs.ToString())
            {
              _element.CycleTimeUnits = EnumCycleTimeUnits.µs;
            }
          }
        }
        catch (Isa5PasswordPromptCanceledByUserException)
        {
          if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_element))
          {
            throw;
          }
        }
      }
    }

    ///<summary>
    /// View Gain factor. Property to set the gain factor of the selected resource.
    ///</summary>
    [SRIsa5.Description("GainFactorDescription")]
    [SRIsa5.DisplayName("GainFactor")]
    [SRIsa5.Category("CategorySfcDynamicBehaviourLimits")]
    public virtual int SFCGain
    {
      get
      {
        return _element.SFCGain;
      }
      set
      {
        try
        {
          _element.SFCGain = value;
        }
        catch (Isa5PasswordPromptCanceledByUserException)
        {
          if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_element))
          {
            throw;
          }
        }
      }
    }

    ///<summary>
    /// View Offset factor. Property to set the offset factor of the selected resource.
    ///</summary>
    [SRIsa5.DisplayName("OffsetFactor")]
    [SRIsa5.Description("OffsetFactorDescription")]
    [SRIsa5.Category("CategorySfcDynamicBehaviourLimits")]
    public virtual int SFCOffset
    {
      get
      {
        return _element.SFCOffset;
      }
      set
      {
        try
        {
          _element.SFCOffset = value;
        }
        catch (Isa5PasswordPromptCanceledByUserException)
        {
          if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_element))
          {
            throw;
          }
        }
      }
    }

    ///<summary>
    /// View Code Size property. Property to set the code size of the selected resource.
    /// This value is used to compute the online memory
    ///</summary>
    [SRIsa5.Description("CodeSizeDescription")]
    [SRIsa5.Category("CategoryOnlineMemorySizeForChanges")]
    [SRIsa5.DisplayName("CodeSize")]
    public virtual int OnLineMemory
    {
      get
      {
        // Same write-through pattern as the other settings; together with the entries below this
        // value feeds the online memory computation.
        return _element.OnlineMemory;
      }
      set
      {
        try
        {
          _element.OnlineMemory = value;
        }
        catch (Isa5PasswordPromptCanceledByUserException)
        {
          if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_element))
          {
            throw;
          }
        }
      }
    }
      
    ///<summary>
    /// View Variable Size property. Property to set the variable size of the selected resource.
    /// This value is used to compute the online memory
    ///</summary>
    [SRIsa5.Description("UserVariableSizeDescription")]
    [SRIsa5.DisplayName("UserVariableSize")]
    [SRIsa5.Category("CategoryOnlineMemorySizeForChanges")]
    public virtual int OnLineMemoryVariable
    {
      get
      {
        return _element.OnlineMemoryVariable;
      }
      set
      {
        try
        {
          _element.OnlineMemoryVariable = value;
        }
        catch (Isa5PasswordPromptCanceledByUserException)
        {
          if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_element))
          {
            throw;
          }
        }
      }
    }

    ///<summary>
    /// View PEOUS. Property to set the PEOUS of the selected resource.
    /// This value is used to compute the online memory
    ///</summary>
    [SRIsa5.Description("OnlineMaxExtraPousDescription")]
    [SRIsa5.Category("CategoryOnlineMemorySizeForChanges")]
    [SRIsa5.DisplayName("OnlineMaxExtraPous")]
    public virtual int OnlineMaxExtraPous
    {
      get
      {
        return _element.OnlineMaxExtraPous;
      }
      set
      {
        try
        {
          _element.OnlineMaxExtraPous = value;
        }
        catch (Isa5PasswordPromptCanceledByUserException)
        {
          if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_element))
          {
            throw;
          }
        }
      }
    }

    ///<summary>
    /// View SFC memory size (percent).
    /// This value is used to compute the online memory
    ///</summary>
    [SRIsa5.DisplayName("OnlineMemorySfc")]
    [SRIsa5.Category("CategoryOnlineMemorySizeForChanges")]
    [SRIsa5.Description("OnlineMemorySfcDescription")]
    public virtual int OnlineMemorySfc
    {
      get
      {
        return _element.OnlineMemorySfc;
      }
      set
      {
        try
        {
          _element.OnlineMemorySfc = value;
        }
        catch (Isa5PasswordPromptCanceledByUserException)
        {
          if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_element))
          {
            throw;
          }
        }
      }
    }


    ///<summary>
    /// Search the config attached to the resource and returns it.
    ///</summary>
    private Isa5Configuration Config
    {
      get
      {
        // Direct cast of the parent, so a parent that is not an Isa5Configuration throws
        // InvalidCastException. CreateTransitionalParameterValues tests the parent with "as"
        // instead.
        return (Isa5Configuration)_element.Parent;
      }
    }

    ///<summary>
    /// View targeted controller of the resource.
    ///</summary>
    [RefreshProperties(RefreshProperties.All)]
    protected Isa5Target TargetName
    {
      // The grid reaches this protected property only through the dynamic "Target" entry that
      // GetProperties adds and GetValue and SetValue route here. RefreshProperties.All asks the
      // grid to re-query every property after a change, since the target decides which dynamic
      // entries appear.
      get
      {
        return (Isa5Target)Config.Info;
      }
      set
      {
        try
        {
          // Writes to the parent configuration's Info, not to the resource itself.
          Config.Info = value;
        }
        catch (Isa5PasswordPromptCanceledByUserException)
        {
          if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_element))
          {
            throw;
          }
        }
      }
    }

    ///<summary>
    /// View Memory Size property. Property to set/get the Memory Size (byte) of the selected resource.
    ///</summary>
    [SRIsa5.DisplayName("MemorySize")]
    [SRIsa5.Category("CategoryHardware")]
    [SRIsa5.Description("MemorySizeConfig")]
    public virtual int MemorySize
    {
      get
      {
        return _element.MemorySize;
      }
      set
      {
        try
        {
          _element.MemorySize = value;
        }
        catch (Isa5PasswordPromptCanceledByUserException)
        {
          if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_element))
          {
            throw;
          }
        }
      }
    }

    ///<summary>
    /// View Code for Simulation property. Property to set/get the 
    /// CodeForSimulation state (flag) of the selected bloc.
    ///</summary>
    [SRIsa5.Description("CodeForSimulationDescription")]
    [SRIsa5.DisplayName("CodeForSimulation")]
    [SRIsa5.Category("CategoryCode")]
    public virtual bool CodeForSimulation
    {
      get
      {
        // Maps the grid's "code for simulation" flag onto the element's HasSimulationCode.
        return _element.HasSimulationCode;
      }
      set
      {
        try
        {
          _element.HasSimulationCode = value;
        }
        catch (Isa5PasswordPromptCanceledByUserException)
        {
          if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_element))
          {
            throw;
          }
        }
      }
    }

    ///<summary>
    /// View Embed Symbol Table property. Property to set/get the Embed symble table
    /// flags of the target resource
    ///</summary>

    [SRIsa5.Description("EmbedSymbolTableDescription")]
    [SRIsa5.Category("CategoryCode")]
    [SRIsa5.DisplayName("EmbedSymbolTable")]
    public virtual bool IsTableEmbedded
    {
      get
      {
        return _element.IsTableEmbedded;
      }
      set
      {
        try
        {
          _element.IsTableEmbedded = value;
        }
        catch (Isa5PasswordPromptCanceledByUserException)
        {
          if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_element))
          {
            throw;
          }
        }
      }
    }

    ///<summary>
    /// View Embedded Table Type property.
    ///</summary>
    [SRIsa5.Description("EmbeddedTableTypeDescription")]
    [SRIsa5.DisplayName("EmbeddedTableType")]
    [SRIsa5.Category("CategoryCode")]
    [TypeConverter(typeof(Isa5EmbeddedTableConverter))]
    public virtual Isa5EmbeddedTableType EmbeddedTableType
    {
      get
      {
        // Labels for Reduced and Completed come from the nested Isa5EmbeddedTableConverter.
        return _element.EmbeddedTableType;
      }
      set
      {
        try
        {
          _element.EmbeddedTableType = value;
        }
        catch (Isa5PasswordPromptCanceledByUserException)
        {
          if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_element))
          {
            throw;
          }
        }
      }
    }

    ///<summary>
    /// View Embedded Zip Type property.
    ///</summary>
    [SRIsa5.Category("CategoryCode")]
    [SRIsa5.Description("EmbeddedZipSourceDescription")]
    [SRIsa5.DisplayName("EmbeddedZipSource")]
    public virtual CustomEnum EmbeddedSourceType
    {
      get
      {
        // The first option is a "None" entry with a null value, followed by one option per
        // Isa5EmbeddedSourceType value with its localized label as text.
        CustomEnum customEnum = new CustomEnum();
        customEnum.AddValue(Viewpoints.None, null);
        foreach (Isa5EmbeddedSourceType value in Enum.GetValues(typeof(Isa5EmbeddedSourceType)))
        {
          customEnum.AddValue(Isa5EmbeddedSourceTypeConverter.GetLocalizationString(value), value);
        }
        // When embedding is off, "None" is selected whatever EmbeddedSourceType still holds.
        if (!_element.IsEmbeddingSource)
        {
          customEnum.SelectedText = Viewpoints.None;
        }
        else
        {
          // Throws ArgumentException when the stored type has no label in
          // Isa5EmbeddedSourceTypeConverter.
          customEnum.SelectedText = Isa5EmbeddedSourceTypeConverter.GetLocalizationString(_element.EmbeddedSourceType);
        }
        return customEnum;
      }
      set
      {
        try
        {
          CustomEnum customEnum = value;
          if (customEnum != null)
          {
            // SelectedValue is the enum for real options and null for "None", so the type test
            // chooses between enabling and disabling embedding.
            object embeddedZipSourceType = customEnum.SelectedValue;
            if (embeddedZipSourceType is Isa5EmbeddedSourceType)
            {
              // IsEmbeddingSource is set before EmbeddedSourceType, so the type is written only
              // once embedding is on.
              _element.IsEmbeddingSource = true;
              _element.EmbeddedSourceType = (Isa5EmbeddedSourceType)embeddedZipSourceType;
            }
            else
            {
              // Disabling embedding leaves EmbeddedSourceType at its previous value, which the
              // getter then hides behind "None".
              _element.IsEmbeddingSource = false;
            }
          }
        }
        catch (Isa5PasswordPromptCanceledByUserException)
        {
          if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_element))
          {
            throw;
          }
        }
      }
    }

    ///<summary>
    /// View Compiler Flags Selection property.
    ///</summary>
    [SRIsa5.Description("CompilerOptionsDescription")]
    [SRIsa5.DisplayName("CompilerOptions")]
    [SRIsa5.Category("CategoryCode")]
    public virtual ResourceCompilerOptions CompilerOptions
    {
      get
      {
        // Returns a new wrapper bound to _element on each read.
        return new ResourceCompilerOptions(_element);
      }
    }



    #endregion

    ///<summary>
    /// Returns the list of properties supported by Isa5Resource to be display in the property grid.
    ///</summary>
    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    public virtual IList<TypeProxyProperty> GetProperties()
    {
      // All three flags start false, so their entries stay hidden when settings are missing,
      // unreadable or unparsable.
      bool showLastModification = false;
      bool showIsCompilationUpToDate = false;
      bool showCompilationVersion = false;

      System.Collections.IDictionary dict = null;
      try
      {
        dict = Setup.Persistence.ReadConfig();
      }
      catch (Exception ex)
      {
        // errorReadingSettings is static, so a failing ReadConfig is logged only once for all
        // Resource instances. Later failures fall back silently to the defaults.
        if (!errorReadingSettings)
        {
          Isa5Logger.Logger.Error(ex);
          errorReadingSettings = true;
        }
      }
      if (dict != null)
      {
        // Each setting is optional. bool.TryParse ignores case and sets false on failure, so
        // "True" shows the entry while "yes" hides it.
        if (dict.Contains(settingShowLastModificationDate))
        {
          bool.TryParse(dict[settingShowLastModificationDate].ToString(), out showLastModification);
        }

        if (dict.Contains(settingShowIsCompilationUpToDate))
        {
          bool.TryParse(dict[settingShowIsCompilationUpToDate].ToString(), out showIsCompilationUpToDate);
        }

        if (dict.Contains(settingShowCompilationVersionDate))
        {
          bool.TryParse(dict[settingShowCompilationVersionDate].ToString(), out showCompilationVersion);
        }
      }


      List<TypeProxyProperty> props = new List<TypeProxyProperty>();

      bool isCStCodeTypeSelectable = false;
      bool isStructuredCSourceCodeSelectable = false;
      // On the SIMULATOR target both code-type flags are true.
      if (TargetName.Name == SIMULATOR)
      {
        isCStCodeTypeSelectable = true;
        isStructuredCSourceCodeSelectable = true;
      }
      else if (Config != null)
      {
        Isa5Target targetInConfig = Config.Info as Isa5Target;
        if (targetInConfig != null)
        {
          // Each flag is true when the target's own code types do not include that code type.
          // Example: a target listing only StructuredCSourceCode gives isCStCodeTypeSelectable
          // true and isStructuredCSourceCodeSelectable false.
          isCStCodeTypeSelectable = !targetInConfig.CodeTypes.Any(c => c.CodeType == Isa5CodeType.TicCode);
          isStructuredCSourceCodeSelectable = !targetInConfig.CodeTypes.Any(c => c.CodeType == Isa5CodeType.StructuredCSourceCode);
        }
      }

      // The key is the enum member's name, the same string GetValue and SetValue compare with
      // index.
      TypeProxyProperty isCStCodeType = new TypeProxyProperty(Isa5CodeType.TicCode.ToString(), typeof(bool));
      isCStCodeType.DisplayName = Viewpoints.TICCode;
      isCStCodeType.Description = Viewpoints.TICCodeDescription;
      isCStCodeType.Category = Viewpoints.CategoryCode;
      // The entry is read-only exactly when the flag above is true, so on the SIMULATOR target
      // both code entries are read-only.
      isCStCodeType.IsReadOnly = isCStCodeTypeSelectable;
      props.Add(isCStCodeType);

      TypeProxyProperty isStructuredCCodeType = new TypeProxyProperty(Isa5CodeType.StructuredCSourceCode.ToString(), typeof(bool));
      isStructuredCCodeType.DisplayName = Viewpoints.StructuredCSourceCode;
      isStructuredCCodeType.Description = Viewpoints.StructuredCSourceCodeDescription;
      isStructuredCCodeType.Category = Viewpoints.CategoryCode;
      isStructuredCCodeType.IsReadOnly = isStructuredCSourceCodeSelectable;
      props.Add(isStructuredCCodeType);

      TypeProxyProperty customField = null;
      // Adds one read-only string entry per target custom field. The key is the field name with
      // the "CF_" prefix, which GetValue strips to find the field again.
      foreach (IIsa5TargetCustomField field in TargetName.CustomFields)
      {
        customField = new TypeProxyProperty(CUSTOM_FIELD_PREFIX + field.Name, typeof(string));
        customField.DisplayName = field.Name;
        customField.Description = field.Comment;
        customField.Category = Viewpoints.CategoryCustomFields;
        customField.IsReadOnly = true;
        props.Add(customField);
      }

      // This entry uses the localized MemoryForRetain text as its key and leaves IsReadOnly unset,
      // so it can be edited. GetValue and SetValue compare against the same localized text, so the
      // key follows the current UI culture.
      if (TargetName.IsFeatureSupported(Isa5TargetFeatureDefinition.HandleMemoryForRetain))
      {
        customField = new TypeProxyProperty(Viewpoints.MemoryForRetain, typeof(string));
        customField.DisplayName = Viewpoints.MemoryForRetain;
        customField.Description = Viewpoints.MemoryForRetainDescription;
        customField.Category = Viewpoints.CategorySettings;
        props.Add(customField);
      }

      // Each optional info entry is read-only and is added only when its setting parsed as true.
      if (showLastModification)
      {
        TypeProxyProperty typeProxyProperty;
        typeProxyProperty = new TypeProxyProperty(PropLastModificationDate, typeof(DateTime));
        typeProxyProperty.DisplayName = Viewpoints.LastModificationDate;
        typeProxyProperty.Description = Viewpoints.LastModificationDateDescription;
        typeProxyProperty.Category = Viewpoints.CategoryInfo;
        typeProxyProperty.IsReadOnly = true;
        props.Add(typeProxyProperty);
      }

      if (showIsCompilationUpToDate)
      {
        TypeProxyProperty typeProxyProperty;
        typeProxyProperty = new TypeProxyProperty(PropIsCompilationUpToDate, typeof(bool));
        typeProxyProperty.DisplayName = Viewpoints.IsCompilationUpToDate;
        typeProxyProperty.Description = Viewpoints.IsCompilationUpToDate;
        typeProxyProperty.Category = Viewpoints.CategoryInfo;
        typeProxyProperty.IsReadOnly = true;
        props.Add(typeProxyProperty);
      }

      if (showCompilationVersion)
      {
        TypeProxyProperty typeProxyProperty;
        typeProxyProperty = new TypeProxyProperty(PropCompilationVersionNumber, typeof(Int32));
        typeProxyProperty.DisplayName = Viewpoints.CompilationVersionNumber;
        typeProxyProperty.Description = Viewpoints.CompilationVersionNumberDecription;
        typeProxyProperty.Category = Viewpoints.CategoryInfo;
        typeProxyProperty.IsReadOnly = true;
        props.Add(typeProxyProperty);
      }

      // The feature-matrix service is required. Without it GetProperties throws
      // InvalidOperationException and the grid gets no list.
      var matrixService = _element.GetService(typeof(Acf.Core.Rights.SAcfFeatureMatrix)) as Acf.Core.Rights.IAcfFeatureMatrix;
      if (matrixService == null)
      {
        throw new InvalidOperationException("Can't obtain FeatureMatrixService");
      }

      var FeatureMatrix = matrixService.GetGlobalFeatureMatrix();

      // isAllowed starts true, so the Target entry is hidden only when a feature is obtained and
      // its IsAllowed returns false. No global matrix or no feature leaves it visible.
      var isAllowed = true;
      if (FeatureMatrix != null)
      {
        // Builds the "Device Target Property" feature under the package guid and asks it for
        // ReadWrite access.
        var Feature = FeatureMatrix.New(FeatureMatrix.New(ZalveLia.ObviFen.Core.Rights.Isa5VsxFeatureDefinition.GuidIsa5VsxPkg, "Device Target Property"), Acf.Core.Rights.AcfFeaturePermissionAccess.ReadWrite);
        if (Feature != null)
        {
          isAllowed = Feature.IsAllowed();
        }
      }
      if (isAllowed)
      {
        // Labels are looked up through the resource manager with the current UI culture. The key
        // "Target" must match the checks in GetValue and SetValue.
        props.Add(new TypeProxyProperty("Target", typeof(Isa5Target))
        {
          DisplayName = Viewpoints.ResourceManager.GetString("Target", System.Globalization.CultureInfo.CurrentUICulture),
          Description = Viewpoints.ResourceManager.GetString("TargetConfig", System.Globalization.CultureInfo.CurrentUICulture),
          Category = Viewpoints.ResourceManager.GetString("CategoryHardware", System.Globalization.CultureInfo.CurrentUICulture)
        });
      }

      return props;
    }

    ///<summary>
    /// Returns the value for the named property.
    ///</summary>
    public virtual object GetValue(string index)
    {
      // The code-type, custom-field and retain keys are answered only when the resource has
      // exactly one code type. With two code types, GetValue for the TicCode key falls through and
      // returns null.
      if (_element.CodeTypes.Count == 1)
      {
        if (index == Isa5CodeType.TicCode.ToString())
        {
          // Reads true only when the single code type is the one asked for, so the two code
          // entries behave as a pair of exclusive check boxes.
          return _element.CodeTypes[0].CodeType == Isa5CodeType.TicCode;
        }
        else if (index == Isa5CodeType.StructuredCSourceCode.ToString())
        {
          return _element.CodeTypes[0].CodeType == Isa5CodeType.StructuredCSourceCode;
        }
        else if (index.StartsWith(CUSTOM_FIELD_PREFIX))
        {
          // Removes the "CF_" prefix and returns the value of the first custom field with that
          // name. With no match, control falls through to the later checks and ends at null.
          string customFieldName = index.Substring(CUSTOM_FIELD_PREFIX.Length);
          foreach (IIsa5TargetCustomField field in TargetName.CustomFields)
          {
            if (field.Name == customFieldName)
            {
              return field.Value;
            }
          }
        }
        else if (index == Viewpoints.MemoryForRetain)
        {
          return _element.RetainedMemory;
        }
      }

      // These keys and "Target" are answered regardless of how many code types the resource has.
      if (index == PropLastModificationDate)
      {
        return _element.LastModifDate;
      }

      if (index == PropIsCompilationUpToDate)
      {
        return _element.IsCompilationUpToDate();
      }

      if (index == PropCompilationVersionNumber)
      {
        return _element.CompilationVersionNumber;
      }

      if (index == "Target")
      {
        return TargetName;
      }

      // Any key not handled above, including an unmatched custom field, reads as null.
      return null;
    }


    ///<summary>
    /// Sets the value of the named property.
    ///</summary>
    public virtual void SetValue(string index, object value)
    {
      try
      {
        // Mirrors GetValue's gate. With any code-type count other than one, code-type and retain
        // writes do nothing.
        if (_element.CodeTypes.Count == 1)
        {
          if (index == Isa5CodeType.TicCode.ToString())
          {
            // value must be a boxed bool, or the unboxing cast throws.
            if ((bool)value)
            {
              _element.CodeTypes[0].CodeType = Isa5CodeType.TicCode;
            }
            else
            {
              // Unchecking either entry sets NoCode, and checking one replaces the single code
              // type. Example: TicCode, then SetValue(StructuredC key, true), gives
              // StructuredCSourceCode; SetValue(TicCode key, false) then gives NoCode.
              _element.CodeTypes[0].CodeType = Isa5CodeType.NoCode;
            }
          }
          else if (index == Isa5CodeType.StructuredCSourceCode.ToString())
          {
            if ((bool)value)
            {
              _element.CodeTypes[0].CodeType = Isa5CodeType.StructuredCSourceCode;
            }
            else
            {
              _element.CodeTypes[0].CodeType = Isa5CodeType.NoCode;
            }
          }
          else if (index == Viewpoints.MemoryForRetain)
          {
            // The retain value is stored as text through ToString, so any value type is accepted.
            _element.RetainedMemory = value.ToString();
          }
        }
      }
      catch (Isa5PasswordPromptCanceledByUserException)
      {
        if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_element))
        {
          throw;
        }
      }

      // "Target" is handled outside the code-type gate and the try block, because the TargetName
      // setter handles password cancellation itself.
      if (index == "Target")
      {
        TargetName = (Isa5Target)value;
      }
    }

   
    #region Isa5EmbeddedTableConverter class
    /// <summary>
    /// Supplies the enum-to-label pairs used by the EmbeddedTableType grid drop-down; only Reduced
    /// and Completed are listed.
    /// </summary>
    private class Isa5EmbeddedTableConverter : ContextualEnumConverter
    {
      public Isa5EmbeddedTableConverter(Type type)
        : base(type)
      {
      }

      /// <summary>
      /// The order of the yields sets the order of the options in the drop-down.
      /// </summary>
      protected override IEnumerable<KeyValuePair<object, string>> GetStringValues()
      {
        yield return new KeyValuePair<object, string>(Isa5EmbeddedTableType.Reduced, Viewpoints.EmbeddedTableTypeReduced);
        yield return new KeyValuePair<object, string>(Isa5EmbeddedTableType.Completed, Viewpoints.EmbeddedTableTypeCompleted);
      }
    }
    #endregion

    #region Isa5ExecutionModeConverter class
    /// <summary>
    /// Supplies the labels for the ExecutionMode drop-down: CycleToCycle and RealTime, in that
    /// order.
    /// </summary>
    private class Isa5ExecutionModeConverter : ContextualEnumConverter
    {
      public Isa5ExecutionModeConverter(Type type)
        : base(type)
      {
      }

      protected override IEnumerable<KeyValuePair<object, string>> GetStringValues()
      {
        yield return new KeyValuePair<object, string>(Isa5ExecutionMode.CycleToCycle, Viewpoints.ExecutionModeCycleToCycle);
        yield return new KeyValuePair<object, string>(Isa5ExecutionMode.RealTime, Viewpoints.ExecutionModeRealTime);
      }
    }
    #endregion

    #region Isa5EmbeddedSourceTypeConverter class
    /// <summary>
    /// The static lookup used by EmbeddedSourceType for both option labels and the current
    /// selection.
    /// </summary>
    private static class Isa5EmbeddedSourceTypeConverter
    {
      /// <summary>
      /// Initialized once, so the labels are read from Viewpoints on first use of this class. A
      /// later change of UI culture does not update them.
      /// </summary>
      private static readonly Dictionary<Isa5EmbeddedSourceType, string> ConversionDictionary = new Dictionary<Isa5EmbeddedSourceType, string>()
      {
        {Isa5EmbeddedSourceType.Project, Viewpoints.Project},
        {Isa5EmbeddedSourceType.Device, Viewpoints.Device},
        {Isa5EmbeddedSourceType.Resource, Viewpoints.Resource}
      };
      public static string GetLocalizationString(Isa5EmbeddedSourceType value)
      {
        // Values outside the three mapped members throw ArgumentException. An
        // Isa5EmbeddedSourceType member missing from this dictionary therefore makes the
        // EmbeddedSourceType getter throw.
        if (ConversionDictionary.ContainsKey(value))
        {
          return ConversionDictionary[value];
        }
        else
        {
          throw new ArgumentException("Unrecognized value", "value");
        }
      }
    }
    #endregion
  }
}

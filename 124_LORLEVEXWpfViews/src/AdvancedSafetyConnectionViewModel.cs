namespace LORLEVEX.WpfViews
{
  using System;
  using System.Collections;
  using System.ComponentModel;
  using System.Globalization;

  using LORLEVEX.PresentationModels.Models;
  using LORLEVEX.PresentationModels.ViewModels;
  using LORLEVEX.Utilities;
  using LORLEVEX.Utilities.EventAggregator;
  using LORLEVEX.Utilities.WPF;
  using LORLEVEX.WpfViews.BaseTypes;
  using LORLEVEX.WpfViews.ComponentViews;
  using LORLEVEX.WpfViews.PageLayoutViewModels;

  /// <summary>
  /// ViewModel for a safety connection and its advanced properties
  /// </summary>
  public class AdvancedSafetyConnectionViewModel : NotifyPropertyChanged, IDataPageLayoutViewModel, IRpiConnectionViewModel, IAdvancedSafetyConnectionViewModel, INotifyDataErrorInfo
  {
    #region Private Vars
    /// <summary>
    /// Factor applied to the interval in milliseconds before it is passed to
    /// ComputeReactionTimeLimit; for example 10 ms becomes 10000.
    /// </summary>
    private const double s_MillisecondsInSecond = 1000.0;

    private Guid m_frameworkModalEventScope;
    private ISafetyConnection m_connection;
    private DefaultRpiViewModel m_defaultRpiViewModel;
    private CacheRpiViewModel m_cacheRpiViewModel;
    private double m_computedReactionTimeLimit;
    private int? m_cachedTimeoutMultiplier;
    private int? m_cachedNetworkDelayMultiplier;
    private bool m_isDirty;
    #endregion

    #region Public Properties
    /// <summary>
    /// Gets the connection name.
    /// </summary>
    public string Name { get; private set; }

    /// <summary>
    /// Gets the RPIConnectionView.
    /// </summary>
    public ComponentUserControl RpiSpinner
    {
      get
      {
        // No spinner is shown when there is no default RPI view model.
        if (m_defaultRpiViewModel.IsNull())
        {
          return null;
        }
        
        // An empty FixedRPIReason means the RPI may be edited; otherwise the spinner is built
        // read-only.
        if (IsRpiSpinnerAvailable)
        {
          // Each read builds a new cache view model and spinner, replacing m_cacheRpiViewModel, so
          // raising "RpiSpinner" discards any uncommitted RPI edit.
          return LoadAdvancedSafetyRpiView(m_defaultRpiViewModel, false);
        }
        
        return LoadAdvancedSafetyRpiView(m_defaultRpiViewModel, true);
      }
    }

    /// <summary>
    /// The rpi min.
    /// </summary>
    public double RpiSpinnerMin { get; private set; }

    /// <summary>
    /// The rpi max.
    /// </summary>
    public double RpiSpinnerMax { get; private set; }

    /// <summary>
    /// The is the RPI spinner view available for use.
    /// </summary>
    public bool IsRpiSpinnerAvailable
    {
      get
      {
        return FixedRPIReason.Equals(string.Empty);
      }
    }

    /// <summary>
    /// Gets or sets the user entered timeout multiplier.
    /// </summary>
    public int? TimeoutMultiplier
    {
      get
      {
        return m_cachedTimeoutMultiplier;
      }

      set
      {
        // A cleared spinner yields null; storing 0 keeps the value non-null so
        // ComputeConnectionReactionLimit can read .Value, and 0 then fails validation if it is
        // below the minimum.
        if (value.IsNull())
        {
          m_cachedTimeoutMultiplier = 0;
        }
        else
        {
          m_cachedTimeoutMultiplier = value;
        }

        // Both setters write the same error field, so the most recently edited multiplier decides
        // HasErrors and GetErrors for both properties.
        m_multiplierError = ValidateTimeout();
        RaisePropertyChanged("TimeoutMultiplier");
      }
    }

    /// <summary>
    /// Gets or sets the user entered network delay multiplier.
    /// </summary>
    public int? NetworkDelayMultiplier
    {
      get
      {
        return m_cachedNetworkDelayMultiplier;
      }

      set
      {
        if (value.IsNull())
        {
          m_cachedNetworkDelayMultiplier = 0;
        }
        else
        {
          m_cachedNetworkDelayMultiplier = value;
        }

        m_multiplierError = ValidateNetworkDelay();
        RaisePropertyChanged("NetworkDelayMultiplier");
      }
    }

    /// <summary>
    /// The min for the TimeoutMultiplier spinner
    /// </summary>
    public int TimeoutSpinnerMin
    {
      get
      {
        return m_connection.TimeoutMinimum;
      }
    }

    /// <summary>
    /// The min for the network delay multiplier spinner
    /// </summary>
    public int NetworkSpinnerMin
    {
      get
      {
        return m_connection.NetworkDelayMinimum;
      }
    }

    /// <summary>
    /// The max for the TimeoutMultiplier spinner
    /// </summary>
    public int TimeoutSpinnerMax
    {
      get
      {
        return m_connection.TimeoutMaximum;
      }
    }

    /// <summary>
    /// The max for the network delay multiplier spinner
    /// </summary>
    public int NetworkSpinnerMax
    {
      get
      {
        return m_connection.NetworkDelayMaximum;
      }
    }

    /// <summary>
    /// If not empty, then the rpi is fixed.
    /// </summary>
    public string FixedRPIReason
    {
      get
      {
        return m_connection.FixedRPIReason;
      }
    }

    /// <summary>
    /// Gets the computed reaction time limit in milliseconds
    /// </summary>
    public string ComputedReactionTimeLimit
    {
      get
      {
        // Formatted with one decimal place and the invariant culture, so 12.5 always shows as
        // "12.5" whatever the user's locale.
        return m_computedReactionTimeLimit.ToString("N1", CultureInfo.InvariantCulture);
      }
    }
    #endregion
    
    #region Public Methods

    /// <summary>
    /// Initializes a new instance of the <see cref="AdvancedSafetyConnectionViewModel"/> class.
    /// </summary>
    /// <param name="connection">
    /// Safety connection
    /// </param>
    /// <param name="frameworkModalEventScope">The modal event scope for the UI</param>
    public AdvancedSafetyConnectionViewModel(ISafetyConnection connection, Guid frameworkModalEventScope)
    {
      // The default RPI view model holds the committed interval, and the cache view model holds
      // the value being edited; SubmitCachedValues compares the two to decide dirtiness.
      m_defaultRpiViewModel = new DefaultRpiViewModel(connection.RequestedPacketInterval);
      m_defaultRpiViewModel.RetrieveFromModel();

      m_connection = connection;

      m_connection.ModelChanged += ModelChangedHandler;

      Name = m_connection.NameText;

      RpiSpinnerMin = m_connection.RequestedPacketInterval.IntervalData.MinInterval;
      RpiSpinnerMax = m_connection.RequestedPacketInterval.IntervalData.MaxInterval;

      // The spinners edit these cached copies; the connection keeps its values until
      // SubmitCachedValues succeeds.
      m_cachedTimeoutMultiplier = m_connection.TimeoutMultiplier;
      m_cachedNetworkDelayMultiplier = m_connection.NetworkDelayMultiplier;

      m_defaultRpiViewModel.IntervalDataViewModel.PropertyChanged += IntervalDataViewModel_PropertyChanged;
      m_frameworkModalEventScope = frameworkModalEventScope;
    }

    /// <summary>
    /// Handle for the RPI property changed event
    /// </summary>
    /// <param name="sender">The source</param>
    /// <param name="e">The PropertyChangedEventArgs</param>
    private void IntervalDataViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // Interval property changes are forwarded under the same name so bindings on this view model
      // refresh too.
      RaisePropertyChanged(e.PropertyName);
      if (e.PropertyName == "Interval")
      {
        ComputeConnectionReactionLimit();
      }
    }

    /// <summary>
    /// Loads the RPIConnectionView
    /// </summary>
    /// <param name="rpiViewModel">The RPI to load</param>
    /// <param name="readOnly">should this connection be read only because the RPI is fixed</param>
    /// <returns>The resulting view</returns>
    private DefaultSpinnerView LoadAdvancedSafetyRpiView(IRpiViewModel rpiViewModel, bool readOnly)
    {
      m_cacheRpiViewModel = new CacheRpiViewModel(rpiViewModel);
      m_cacheRpiViewModel.IntervalDataViewModel.PropertyChanged += IntervalDataViewModel_PropertyChanged;

      return new DefaultSpinnerView(m_cacheRpiViewModel, null, m_frameworkModalEventScope)
      {
        IsReadOnly = readOnly
      };
    }

    /// <summary>
    /// Handler for the models ModelChanged event
    /// </summary>
    /// <param name="sender">Source</param>
    /// <param name="e">EventArgs</param>
    private void ModelChangedHandler(object sender, EventArgs e)
    {
      // Uses the cache built by RpiSpinner; it is null until the spinner has been loaded at least
      // once.
      m_cacheRpiViewModel.RetrieveFromModel();
      RaisePropertyChanged("RpiSpinner");
    }

    /// <summary>
    /// Submits the cached RPI to the model
    /// </summary>
    public void SubmitComponentViewModelData()
    {
      m_cacheRpiViewModel.UpdateToModel();
    }

    /// <summary>
    /// Retrieve values from the model
    /// </summary>
    public void LoadComponentViewModelData()
    {
      m_cacheRpiViewModel.RetrieveFromModel();
    }

    /// <summary>
    /// Check to see if this connection or spinner data is dirty
    /// </summary>
    /// <returns>The dirty state</returns>
    public bool IsDirty()
    {
      // Also true when the cached RPI differs, even before submit sets m_isDirty.
      return m_isDirty || m_cacheRpiViewModel.IsDirty();
    }

    /// <summary>
    /// Computes the maximum response time for this connection based on the
    /// connection's timeout and network delay multipliers
    /// </summary>
    public void ComputeConnectionReactionLimit()
    {
      // An empty RPI spinner is treated as 0 ms, so the limit is still computed rather than
      // throwing.
      double? cachedInterval = m_cacheRpiViewModel.IntervalDataViewModel.Interval;

      if (cachedInterval.IsNull())
      {
        cachedInterval = 0;
      }

      // Both multipliers are non-null because their setters replace null with 0 and the
      // constructor copies them from the connection.
      int aopValue = m_connection.ComputeReactionTimeLimit(TimeoutMultiplier.Value, NetworkDelayMultiplier.Value, ConvertToMicrosecondsForAopCore(cachedInterval)).Value;

      m_computedReactionTimeLimit = ConvertToMillisecondsForDisplay(aopValue);

      RaisePropertyChanged("ComputedReactionTimeLimit");
    }

    /// <summary>
    /// convert the time value from aop units (microseconds) to milliseconds <val in us> / 100 / 10
    /// </summary>
    private double ConvertToMillisecondsForDisplay(int aopValue)
    {
      // Integer division drops the last digit before scaling; for example 12345 us gives 123 /
      // 10.0 = 12.3 ms, so the result is truncated and never rounded up.
      return (aopValue / 100) / 10.0;
    }

    /// <summary>
    /// convert the time value from milliseconds to aop units <val in ms> * 1000
    /// </summary>
    private int ConvertToMicrosecondsForAopCore(double? displayValue)
    {
      if (displayValue.HasValue)
      {
        // The cast truncates toward zero; for example 2.5555 ms gives 2555.5, which becomes 2555.
        return (int)(displayValue * s_MillisecondsInSecond);
      }

      return 0;
    }

    /// <summary>
    /// Submit the values that that were cached from the spinners
    /// </summary>
    /// <returns>The result of the spinner value validation.</returns>
    public Result SubmitCachedValues()
    {
      // The RPI must be set and within [RpiSpinnerMin, RpiSpinnerMax], and both multipliers must
      // be within their connection limits; otherwise nothing is written.
      if ((!m_cacheRpiViewModel.IntervalDataViewModel.Interval.IsNull()) &&
          (!(m_cacheRpiViewModel.IntervalDataViewModel.Interval < RpiSpinnerMin)) &&
          (!(m_cacheRpiViewModel.IntervalDataViewModel.Interval > RpiSpinnerMax)) &&
          (!ValidateTimeout().IsError()) && 
          (!ValidateNetworkDelay().IsError()))
      {
      }
      else
      {
        return new Result("Invalid data");
      }

      // Dirtiness is judged before overwriting, and m_isDirty is never reset here, so once set it
      // stays true for this view model.
      if (((m_connection.TimeoutMultiplier != m_cachedTimeoutMultiplier) ||
          ((m_connection.NetworkDelayMultiplier != m_cachedNetworkDelayMultiplier)) ||
          (m_defaultRpiViewModel.IntervalDataViewModel.Interval != m_cacheRpiViewModel.IntervalDataViewModel.Interval)))
      {
        m_isDirty = true;
      }

      // The multipliers are written even when unchanged; only the dirty flag depends on the
      // comparison.
      m_connection.TimeoutMultiplier = m_cachedTimeoutMultiplier;
      m_connection.NetworkDelayMultiplier = m_cachedNetworkDelayMultiplier;

      // Update the Default RPI from what was saved in the cache
      m_defaultRpiViewModel.IntervalDataViewModel.Interval = m_cacheRpiViewModel.IntervalDataViewModel.Interval;
   
      return Result.GetSuccessResult();
    }

    #endregion

    #region INotifyDataErrorInfo Members

    /// <summary>
    /// If data has changed and an error has occured this event is raised.
    /// </summary>
    public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged
    {
      // Implementation of interface Event
      add
      { 
        // No handlers are stored, so ErrorsChanged is never raised; bindings see a new error only
        // through the PropertyChanged raised by the setters.
        return;
      }

      // Implementation of interface Event
      remove
      {
        return;
      }
    }

    /// <summary>
    /// Private variable to hold any error for Multiplier changes
    /// </summary>
    Result m_multiplierError = Result.GetSuccessResult();

    /// <summary>
    /// Implementation of the INotifyDataErrorInfo property
    /// </summary>
    public bool HasErrors
    {
      get
      {
        return !m_multiplierError.IsSuccess();
      }
    }

    /// <summary>
    /// Return an IEnumerable of all the errors for the given property
    /// </summary>
    /// <param name="propertyName">The property</param>
    /// <returns>Any errors</returns>
    public IEnumerable GetErrors(string propertyName)
    {
      if (propertyName == "TimeoutMultiplier")
      {
        // Both properties report the same shared error, so an invalid timeout also marks the
        // network delay field.
        if (m_multiplierError.IsError())
        {
          yield return m_multiplierError;
        }
      }
      else if (propertyName == "NetworkDelayMultiplier")
      {
        if (m_multiplierError.IsError())
        {
          yield return m_multiplierError;
        }
      }
    }

    /// <summary>
    /// Validation logic for changing the Timeout multiplier
    /// </summary>
    /// <returns>Get a Result indicating program flow</returns>
    private Result ValidateTimeout()
    {
      if (!m_cachedTimeoutMultiplier.IsNull())
      {
        // Both bounds are inclusive; values equal to TimeoutMinimum or TimeoutMaximum are
        // accepted.
        if ((!(m_cachedTimeoutMultiplier < TimeoutSpinnerMin)) && (!(m_cachedTimeoutMultiplier > TimeoutSpinnerMax)))
        {
          return Result.GetSuccessResult();
        }
      }

      return new Result("Timeout multiplier invalid");
    }

    /// <summary>
    /// Validation logic for changing the Network Delay multiplier
    /// </summary>
    /// <returns>Get a Result indicating program flow</returns>
    private Result ValidateNetworkDelay()
    {
      if (!m_cachedNetworkDelayMultiplier.IsNull())
      {
        // Both bounds are inclusive, and the limits are read from the connection on each call.
        if ((!(m_cachedNetworkDelayMultiplier < NetworkSpinnerMin)) && (!(m_cachedNetworkDelayMultiplier > NetworkSpinnerMax)))
        {
          return Result.GetSuccessResult();
        }
      }

      return new Result("Network Delay multiplier invalid");
    }
    #endregion
  }
}

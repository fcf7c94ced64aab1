/*
 * Groups the feedback data of one control I/O channel: the raw internal value, its scaled form,
 * internal and scaled minimum and maximum limits, and a units string. Each value object gets a
 * path id that starts with "Feedback_". Conversions between internal and scaled forms go through
 * the manager's current ReferenceFeedback configuration. When that configuration changes,
 * ReferenceFeedbackUpdated rebuilds the limits, units and scaled value through the shared
 * UpdatedDataSet, and TryGetChangingData maps a path suffix back to its value object.
 */
using System;

using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.ControlIo;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.ControlIo
{
  internal class DsiFeedbackItem : IStdDriveRefFdbkItem
  {

    /// <summary>
    /// Public so other code can build or strip the path ids of this item's values, all of which
    /// begin with it.
    /// </summary>
    public const string s_PathPrefix = "Feedback_";

    private const string s_PathInternalMinimumSuffix = "InternalMinimum";
    private const string s_PathScaledMinimumSuffix = "ScaledMinimum";
    private const string s_PathInternalMaximumSuffix = "InternalMaximum";
    private const string s_PathScaledMaximumSuffix = "ScaledMaximum";
    private const string s_PathUnitsSuffix = "Units";

    /// <summary>
    /// Typed as IDsiControlIoClass because the value objects cast the Manager property back to this
    /// type in their constructors.
    /// </summary>
    private IDsiControlIoClass m_manager;

    private FeedbackInternalValue m_internalValue;
    private FeedbackScaledValue m_scaledValue;

    private ReferenceFeedbackInternalLimit m_internalMinimum;
    private ReferenceFeedbackScaledLimit m_scaledMinimum;

    private ReferenceFeedbackInternalLimit m_internalMaximum;
    private ReferenceFeedbackScaledLimit m_scaledMaximum;

    private ReferenceFeedbackStringValue m_units;

    public DsiFeedbackItem(IDsiControlIoClass manager)
    {
      m_manager = manager;

      // These two receive only the prefix and append their own PathNameSuffix, giving ids such as
      // "Feedback_InternalValue".
      m_internalValue = new FeedbackInternalValue(this, s_PathPrefix);
      m_scaledValue = new FeedbackScaledValue(this, s_PathPrefix);

      // Limit objects get the full path id, for example "Feedback_InternalMinimum", plus a
      // resource description.
      m_internalMinimum = new ReferenceFeedbackInternalLimit(this, s_PathPrefix + s_PathInternalMinimumSuffix, Properties.Resources.Desc_FdbkInternalMin);
      m_scaledMinimum = new ReferenceFeedbackScaledLimit(this, s_PathPrefix + s_PathScaledMinimumSuffix, Properties.Resources.Desc_FdbkScaledMin);

      m_internalMaximum = new ReferenceFeedbackInternalLimit(this, s_PathPrefix + s_PathInternalMaximumSuffix, Properties.Resources.Desc_FdbkInternalMax);
      m_scaledMaximum = new ReferenceFeedbackScaledLimit(this, s_PathPrefix + s_PathScaledMaximumSuffix, Properties.Resources.Desc_FdbkScaledMax);

      m_units = new ReferenceFeedbackStringValue(this, s_PathPrefix + s_PathUnitsSuffix, Properties.Resources.Desc_FeedbackUnits);
    }

    public IStdDriveControlIoClass Manager { get { return m_manager; } }

    public IStdDriveRefFdbkDataValue<Int32Float> InternalValue { get { return m_internalValue; } }
    public IStdDriveRefFdbkDataValue<double> ScaledValue { get { return m_scaledValue; } }

    public IStdDriveRefFdbkDataValue<Int32Float> MinimumInternalValue { get { return m_internalMinimum; } }
    public IStdDriveRefFdbkDataValue<double> MinimumScaledValue { get { return m_scaledMinimum; } }

    public IStdDriveRefFdbkDataValue<Int32Float> MaximumInternalValue { get { return m_internalMaximum; } }
    public IStdDriveRefFdbkDataValue<double> MaximumScaledValue { get { return m_scaledMaximum; } }

    public IStdDriveRefFdbkDataValue<string> Units { get { return m_units; } }


    /// <summary>
    /// Reads the configuration at call time, so the same internal datum can scale differently after
    /// the configuration changes.
    /// </summary>
    public Datum<double> ConvertInternalToScaled(Datum<Int32Float> internalData)
    {
      return m_manager.ReferenceFeedback.Data.Value.GetFeedbackScaled(internalData);
    }

    public Result TryConvertScaledToInternal(Datum<double> scaledData, out Datum<Int32Float> internalData)
    {
      return m_manager.ReferenceFeedback.Data.Value.TryGetFeedbackInternal(scaledData, out internalData);
    }

    /// <summary>
    /// pathId is the suffix without the "Feedback_" prefix: "ScaledMaximum" yields m_scaledMaximum,
    /// while an unknown suffix leaves changingData null and returns false.
    /// </summary>
    internal bool TryGetChangingData(string pathId, out IChangingData changingData)
    {
      changingData = null;
      switch (pathId)
      {
        case FeedbackInternalValue.PathNameSuffix: changingData = m_internalValue; break;
        case FeedbackScaledValue.PathNameSuffix: changingData = m_scaledValue; break;

        case s_PathInternalMaximumSuffix: changingData = MaximumInternalValue; break;
        case s_PathInternalMinimumSuffix: changingData = MinimumInternalValue; break;

        case s_PathScaledMaximumSuffix: changingData = MaximumScaledValue; break;
        case s_PathScaledMinimumSuffix: changingData = MinimumScaledValue; break;

        case s_PathUnitsSuffix: changingData = Units; break;
      }

      return (changingData != null);
    }

    /// <summary>
    /// Each block runs only when the updater reports the target as updated less than the
    /// ReferenceFeedback source, which keeps a value from being set twice in one update pass.
    /// </summary>
    public void ReferenceFeedbackUpdated( Datum<DsiReferenceFeedback> data, UpdatedDataSet updater )
    {
      var value = data.Value;

      if (updater.HasBeenUpdatedLess(m_internalMaximum, m_manager.ReferenceFeedback))
      {
         // The raw limit is wrapped through GetData with the configuration's timestamp, and the
         // scaled limit is derived from that same datum so both limits share it.
         var internalMax = m_internalMaximum.GetData(new Int32Float { Int32 = value.FeedbackMaximum }, data.UtcTimeStamp);
         m_internalMaximum.SetData(internalMax, updater);
         m_scaledMaximum.SetData(value.GetFeedbackScaled(internalMax), updater);
      }

      if (updater.HasBeenUpdatedLess(m_internalMinimum, m_manager.ReferenceFeedback))
      {
         var internalMin = m_internalMinimum.GetData(new Int32Float { Int32 = value.FeedbackMinimum }, data.UtcTimeStamp);
         m_internalMinimum.SetData(internalMin, updater);
         m_scaledMinimum.SetData(value.GetFeedbackScaled(internalMin), updater);
      }

      if( updater.HasBeenUpdatedLess( m_units, m_manager.ReferenceFeedback ) )
      {
         m_units.SetData( value.FeedbackUnits, data.UtcTimeStamp, updater );
      }

      // Recomputed from the stored internal value because a new scale changes the scaled result
      // even when no new reading has arrived.
      if (updater.HasBeenUpdatedLess(m_scaledValue, m_manager.ReferenceFeedback))
      {
        var scaled = value.GetFeedbackScaled(InternalValue.Data);
        m_scaledValue.SetData(scaled, updater);
      }
    }
  }
}

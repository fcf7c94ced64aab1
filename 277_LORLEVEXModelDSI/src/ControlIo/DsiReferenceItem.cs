/*
 * Holds the reference data of one control I/O channel: internal and scaled values, preload,
 * minimum and maximum limits, and units. Every path id starts with "Reference_". It serves as both
 * an IStdDriveReferenceItem, which exposes the values as IStdDriveReferenceValue, and an
 * IStdDriveRefFdbkItem, which exposes the same objects as plain data values. Conversions use the
 * reference scaling of the manager's ReferenceFeedback configuration. ReferenceFeedbackUpdated
 * refreshes the limits, preload, units and scaled value whenever that configuration changes.
 */
using System;

using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.ControlIo;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.ControlIo
{
  internal class DsiReferenceItem : IStdDriveReferenceItem, IStdDriveRefFdbkItem
  {
    /// <summary>
    /// Public so other code can build or strip the path ids of this item's values, all of which
    /// begin with it.
    /// </summary>
    public const string s_PathPrefix = "Reference_";

    private const string s_PathInternalPreloadSuffix = "InternalPreload";
    private const string s_PathScaledPreloadSuffix = "ScaledPreload";
    private const string s_PathInternalMinimumSuffix = "InternalMinimum";
    private const string s_PathScaledMinimumSuffix = "ScaledMinimum";
    private const string s_PathInternalMaximumSuffix = "InternalMaximum";
    private const string s_PathScaledMaximumSuffix = "ScaledMaximum";
    private const string s_PathUnitsSuffix = "Units";

    /// <summary>
    /// Typed as IDsiControlIoClass because the value objects cast the Manager property back to this
    /// type when they are constructed.
    /// </summary>
    private IDsiControlIoClass m_manager;

    private ReferenceInternalValue m_internalValue;
    private ReferenceScaledValue m_scaledValue;

    private ReferenceFeedbackInternalLimit m_internalPreload;
    private ReferenceFeedbackScaledLimit m_scaledPreload;

    private ReferenceFeedbackInternalLimit m_internalMinimum;
    private ReferenceFeedbackScaledLimit m_scaledMinimum;

    private ReferenceFeedbackInternalLimit m_internalMaximum;
    private ReferenceFeedbackScaledLimit m_scaledMaximum;

    private ReferenceFeedbackStringValue m_units;

    public DsiReferenceItem(IDsiControlIoClass manager)
    {
      m_manager = manager;

      // The value objects append their own PathNameSuffix to this prefix, while the limit objects
      // below receive a complete path id.
      m_internalValue = new ReferenceInternalValue(this, s_PathPrefix);
      m_scaledValue = new ReferenceScaledValue(this, s_PathPrefix);

      // Preload uses the same limit types as minimum and maximum, so it has both an internal and a
      // scaled form.
      m_internalPreload = new ReferenceFeedbackInternalLimit(this, s_PathPrefix + s_PathInternalPreloadSuffix, Properties.Resources.Desc_ReferenceInternalPreload);
      m_scaledPreload = new ReferenceFeedbackScaledLimit(this, s_PathPrefix + s_PathScaledPreloadSuffix, Properties.Resources.Desc_ReferenceScaledPreload);

      m_internalMinimum = new ReferenceFeedbackInternalLimit(this, s_PathPrefix + s_PathInternalMinimumSuffix, Properties.Resources.Desc_ReferenceInternalMin);
      m_scaledMinimum = new ReferenceFeedbackScaledLimit(this, s_PathPrefix + s_PathScaledMinimumSuffix, Properties.Resources.Desc_ReferenceScaledMin);
  
      m_internalMaximum = new ReferenceFeedbackInternalLimit(this, s_PathPrefix + s_PathInternalMaximumSuffix, Properties.Resources.Desc_ReferenceInternalMax);
      m_scaledMaximum = new ReferenceFeedbackScaledLimit(this, s_PathPrefix + s_PathScaledMaximumSuffix, Properties.Resources.Desc_ReferenceScaledMax);

      m_units = new ReferenceFeedbackStringValue(this, s_PathPrefix + s_PathUnitsSuffix, Properties.Resources.Desc_ReferenceUnits);
    }

    /// <summary>
    /// These public properties expose the values through the reference interface, and the explicit
    /// members below return the same objects through IStdDriveRefFdbkItem.
    /// </summary>
    public IStdDriveReferenceValue<Int32Float> InternalValue { get { return m_internalValue; } }
    public IStdDriveReferenceValue<double> ScaledValue { get { return m_scaledValue; } }

    public IStdDriveRefFdbkDataValue<Int32Float> PreloadInternalValue { get { return m_internalPreload; } }
    public IStdDriveRefFdbkDataValue<double> PreloadScaledValue { get { return m_scaledPreload; } }


    public IStdDriveControlIoClass Manager { get { return m_manager; } }


    /// <summary>
    /// Explicit implementations are needed because IStdDriveRefFdbkItem declares InternalValue and
    /// ScaledValue with different types than the public ones.
    /// </summary>
    IStdDriveRefFdbkDataValue<Int32Float> IStdDriveRefFdbkItem.InternalValue { get { return m_internalValue; } }
    IStdDriveRefFdbkDataValue<double> IStdDriveRefFdbkItem.ScaledValue { get { return m_scaledValue; } }

    public IStdDriveRefFdbkDataValue<Int32Float> MinimumInternalValue { get { return m_internalMinimum; } }
    public IStdDriveRefFdbkDataValue<double> MinimumScaledValue { get { return m_scaledMinimum; } }

    public IStdDriveRefFdbkDataValue<Int32Float> MaximumInternalValue { get { return m_internalMaximum; } }
    public IStdDriveRefFdbkDataValue<double> MaximumScaledValue { get { return m_scaledMaximum; } }

    public IStdDriveRefFdbkDataValue<string> Units { get { return m_units; } }


    /// <summary>
    /// Uses the reference scaling, not the feedback scaling, of the configuration that is current
    /// at call time.
    /// </summary>
    public Datum<double> ConvertInternalToScaled(Datum<Int32Float> internalData)
    {
      return m_manager.ReferenceFeedback.Data.Value.GetReferenceScaled(internalData);
    }

    /// <summary>
    /// Returns the configuration's Result unchanged; internalData is only meaningful when that
    /// result reports success.
    /// </summary>
    public Result TryConvertScaledToInternal(Datum<double> scaledData, out Datum<Int32Float> internalData)
    {
      return m_manager.ReferenceFeedback.Data.Value.TryGetReferenceInternal(scaledData, out internalData);
    }

    /// <summary>
    /// pathId is the suffix without "Reference_": "ScaledPreload" returns PreloadScaledValue, and
    /// any unmatched suffix leaves changingData null and returns false.
    /// </summary>
    internal bool TryGetChangingData(string pathId, out IChangingData changingData)
    {
      changingData = null;
      switch (pathId)
      {
        case ReferenceInternalValue.PathNameSuffix: changingData = InternalValue; break;
        case ReferenceScaledValue.PathNameSuffix: changingData = ScaledValue; break;

        case s_PathInternalMaximumSuffix: changingData = MaximumInternalValue; break;
        case s_PathInternalMinimumSuffix: changingData = MinimumInternalValue; break;
        case s_PathInternalPreloadSuffix: changingData = PreloadInternalValue; break;

        case s_PathScaledMaximumSuffix: changingData = MaximumScaledValue; break;
        case s_PathScaledMinimumSuffix: changingData = MinimumScaledValue; break;
        case s_PathScaledPreloadSuffix: changingData = PreloadScaledValue; break;

        case s_PathUnitsSuffix: changingData = Units; break;
      }

      return (changingData != null);
    }


    /// <summary>
    /// Each block runs only when the updater reports its target as updated less than the
    /// ReferenceFeedback source, so nothing is set twice in one pass.
    /// </summary>
    public void ReferenceFeedbackUpdated(Datum<DsiReferenceFeedback> data, UpdatedDataSet updater)
    {
       var value = data.Value;


      if (updater.HasBeenUpdatedLess(m_internalMaximum, m_manager.ReferenceFeedback))
      {
         // The raw integer limit is wrapped through GetData with the configuration timestamp, and
         // the scaled maximum is computed from that same datum.
         var internalMax = m_internalMaximum.GetData(new Int32Float { Int32 = value.ReferenceMaximum }, data.UtcTimeStamp);
         m_internalMaximum.SetData(internalMax, updater);
         m_scaledMaximum.SetData(value.GetReferenceScaled( internalMax ), updater);
      }

      if (updater.HasBeenUpdatedLess(m_internalMinimum, m_manager.ReferenceFeedback))
      {
         var internalMin = m_internalMinimum.GetData(new Int32Float { Int32 = value.ReferenceMinimum }, data.UtcTimeStamp);
         m_internalMinimum.SetData(internalMin, updater);
         m_scaledMinimum.SetData(value.GetReferenceScaled( internalMin ), updater);
      }

      if (updater.HasBeenUpdatedLess(m_internalPreload, m_manager.ReferenceFeedback))
      {
         // Preload follows the same pattern as the limits: the internal datum is built first, then
         // its scaled form is taken from it.
         var internalPreload = m_internalPreload.GetData(new Int32Float { Int32 = value.ReferencePreload }, data.UtcTimeStamp);
         m_internalPreload.SetData(internalPreload, updater);
         m_scaledPreload.SetData(value.GetReferenceScaled( internalPreload ), updater);
      }

      if( updater.HasBeenUpdatedLess( m_units, m_manager.ReferenceFeedback ) )
      {
         m_units.SetData( value.ReferenceUnits, data.UtcTimeStamp, updater );
      }

      // Rescales the existing internal value because a new scale changes the scaled result even
      // without a new reading.
      if (updater.HasBeenUpdatedLess(m_scaledValue, m_manager.ReferenceFeedback))
      {
        var scaled = value.GetReferenceScaled(InternalValue.Data);
        m_scaledValue.SetData(scaled, updater);
      }
    }
  }
}

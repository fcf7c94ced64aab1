/*
 * Holds the reference side of DPI control I/O: the current internal and scaled reference; preload,
 * minimum and maximum in internal and scaled form; and the units text. It serves two interfaces at
 * once, exposing the same two current-value objects as reference values and, explicitly, as
 * reference/feedback data values. Conversions use the reference scaling from the manager's current
 * ReferenceFeedback data. When that data changes, ReferenceFeedbackUpdated refreshes preload,
 * limits and units, setting each internal value and then deriving its scaled partner.
 * TryGetChangingData resolves names after the "Reference_" prefix has been stripped.
 */
using System.Diagnostics;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.ControlIo;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.ControlIo
{
	internal class DpiReferenceItem : IStdDriveReferenceItem, IStdDriveRefFdbkItem
	{
		/// <summary>
		/// DpiControlIoClass strips this same text before calling TryGetChangingData.
		/// </summary>
		public const string s_PathPrefix = "Reference_";
		#region Template Lines

		private const string s_PathInternalPreloadSuffix = "InternalPreload";
		private const string s_PathScaledPreloadSuffix = "ScaledPreload";
		private const string s_PathInternalMinimumSuffix = "InternalMinimum";
		private const string s_PathScaledMinimumSuffix = "ScaledMinimum";
		private const string s_PathInternalMaximumSuffix = "InternalMaximum";
		private const string s_PathScaledMaximumSuffix = "ScaledMaximum";
		private const string s_PathUnitsSuffix = "Units";
		private IDpiControlIoClass m_manager;
		private ReferenceInternalValue m_internalValue;
		private ReferenceScaledValue m_scaledValue;
		private ReferenceFeedbackInternalLimit m_internalPreload;
		private ReferenceFeedbackScaledLimit m_scaledPreload;
		private ReferenceFeedbackInternalLimit m_internalMinimum;
		private ReferenceFeedbackScaledLimit m_scaledMinimum;
		private ReferenceFeedbackInternalLimit m_internalMaximum;
		private ReferenceFeedbackScaledLimit m_scaledMaximum;
		private ReferenceFeedbackStringValue m_units;

		#endregion

		public DpiReferenceItem(IDpiControlIoClass manager)
		{
			m_manager = manager;
			// The current values get only the prefix as their path; preload, limits and units get
			// the prefix plus a suffix, e.g. "Reference_InternalPreload".
			m_internalValue = new ReferenceInternalValue(this, s_PathPrefix);
			m_scaledValue = new ReferenceScaledValue(this, s_PathPrefix);
			m_internalPreload = new ReferenceFeedbackInternalLimit(this, s_PathPrefix + s_PathInternalPreloadSuffix, Properties.Resources.Desc_ReferenceInternalPreload);
			m_scaledPreload = new ReferenceFeedbackScaledLimit(this, s_PathPrefix + s_PathScaledPreloadSuffix, Properties.Resources.Desc_ReferenceScaledPreload);
			m_internalMinimum = new ReferenceFeedbackInternalLimit(this, s_PathPrefix + s_PathInternalMinimumSuffix, Properties.Resources.Desc_ReferenceInternalMin);
			m_scaledMinimum = new ReferenceFeedbackScaledLimit(this, s_PathPrefix + s_PathScaledMinimumSuffix, Properties.Resources.Desc_ReferenceScaledMin);
			m_internalMaximum = new ReferenceFeedbackInternalLimit(this, s_PathPrefix + s_PathInternalMaximumSuffix, Properties.Resources.Desc_ReferenceInternalMax);
			m_scaledMaximum = new ReferenceFeedbackScaledLimit(this, s_PathPrefix + s_PathScaledMaximumSuffix, Properties.Resources.Desc_ReferenceScaledMax);
			m_units = new ReferenceFeedbackStringValue(this, s_PathPrefix + s_PathUnitsSuffix, Properties.Resources.Desc_ReferenceUnits);
		}

		#region IStdDriveReferenceItem Members

		/// <summary>
		/// Typed as a reference value for IStdDriveReferenceItem; the IStdDriveRefFdbkItem view of
		/// the same object is the explicit property further down.
		/// </summary>
		public IStdDriveReferenceValue<Int32Float> InternalValue
		{
			[DebuggerStepThrough]
			get { return m_internalValue; }
		}

		public IStdDriveReferenceValue<double> ScaledValue
		{
			[DebuggerStepThrough]
			get { return m_scaledValue; }
		}

		/// <summary>
		/// Preload exists only on the reference side; DpiFeedbackItem has no counterpart.
		/// </summary>
		public IStdDriveRefFdbkDataValue<Int32Float> PreloadInternalValue
		{
			[DebuggerStepThrough]
			get { return m_internalPreload; }
		}

		public IStdDriveRefFdbkDataValue<double> PreloadScaledValue
		{
			[DebuggerStepThrough]
			get { return m_scaledPreload; }
		}

		public IStdDriveControlIoClass Manager
		{
			[DebuggerStepThrough]
			get { return m_manager; }
		}

		#endregion

		#region IStdDriveRefFdbkItem Members

		/// <summary>
		/// An explicit implementation is needed because the public InternalValue already uses this
		/// name with another return type. Both return m_internalValue, so the two views share one
		/// object.
		/// </summary>
		IStdDriveRefFdbkDataValue<Int32Float> IStdDriveRefFdbkItem.InternalValue
		{
			[DebuggerStepThrough]
			get { return m_internalValue; }
		}

		IStdDriveRefFdbkDataValue<double> IStdDriveRefFdbkItem.ScaledValue
		{
			[DebuggerStepThrough]
			get { return m_scaledValue; }
		}

		public IStdDriveRefFdbkDataValue<Int32Float> MinimumInternalValue
		{
			[DebuggerStepThrough]
			get { return m_internalMinimum; }
		}

		public IStdDriveRefFdbkDataValue<double> MinimumScaledValue
		{
			[DebuggerStepThrough]
			get { return m_scaledMinimum; }
		}

		public IStdDriveRefFdbkDataValue<Int32Float> MaximumInternalValue
		{
			[DebuggerStepThrough]
			get { return m_internalMaximum; }
		}

		public IStdDriveRefFdbkDataValue<double> MaximumScaledValue
		{
			[DebuggerStepThrough]
			get { return m_scaledMaximum; }
		}

		public IStdDriveRefFdbkDataValue<string> Units
		{
			[DebuggerStepThrough]
			get { return m_units; }
		}

		#endregion

		#region Conversions

		public Datum<double> ConvertInternalToScaled(Datum<Int32Float> internalData)
		{
			// Uses the reference scaling, which is kept apart from the feedback scaling that
			// DpiFeedbackItem uses, so one internal number can scale differently on each side.
			return m_manager.ReferenceFeedback.Data.Value.GetReferenceScaled(internalData);
		}

		public Result TryConvertScaledToInternal(Datum<double> scaledData, out Datum<Int32Float> internalData)
		{
			// Reverse direction through TryGetReferenceInternal; its Result is passed back
			// unchanged.
			return m_manager.ReferenceFeedback.Data.Value.TryGetReferenceInternal(scaledData, out internalData);
		}

		#endregion

		#region Template Lines

		/// <summary>
		/// Takes a suffix only, e.g. "ScaledPreload" for "Reference_ScaledPreload". Nine names are
		/// known and matched exactly; any other name returns false with changingData null.
		/// </summary>
		internal bool TryGetChangingData(string pathId, out IChangingData changingData)
		{
			changingData = null;
			switch (pathId)
			{
				case "InternalValue": changingData = InternalValue; break;
				case "ScaledValue": changingData = ScaledValue; break;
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

		#endregion

		public void ReferenceFeedbackUpdated(Datum<IReferenceFeedbackInfo> data, UpdatedDataSet updater)
		{
			// The info is read once and reused; each value set below takes its timestamp from
			// data.
			IReferenceFeedbackInfo cr_info = data.Value;

			// Reference Internal Max
			if (updater.HasBeenUpdatedLess(m_internalMaximum, m_manager.ReferenceFeedback))
			{
				// The internal maximum is built from ReferenceMaximum with the datum's timestamp,
				// and the scaled maximum is computed from that same datum, so the two agree.
				var val = m_internalMaximum.GetData(cr_info.ReferenceMaximum, data.UtcTimeStamp);
				m_internalMaximum.SetData(val, updater);
				m_scaledMaximum.SetData(cr_info.GetReferenceScaled(val), updater);
			}

			// Reference Internal Min
			if (updater.HasBeenUpdatedLess(m_internalMinimum, m_manager.ReferenceFeedback))
			{
				// The minimum follows the same order: the internal value is set first, then the
				// scaled value is derived from it through the reference scaling.
				var val = m_internalMinimum.GetData(cr_info.ReferenceMinimum, data.UtcTimeStamp);
				m_internalMinimum.SetData(val, updater);
				m_scaledMinimum.SetData(cr_info.GetReferenceScaled(val), updater);
			}

			// Reference Internal Preload
			if (updater.HasBeenUpdatedLess(m_internalPreload, m_manager.ReferenceFeedback))
			{
				// Preload follows the limit pattern: the internal value comes from
				// ReferencePreload, and the scaled value is derived from it by the reference
				// scaling.
				var val = m_internalPreload.GetData(cr_info.ReferencePreload, data.UtcTimeStamp);
				m_internalPreload.SetData(val, updater);
				m_scaledPreload.SetData(cr_info.GetReferenceScaled(val), updater);
			}

			// Reference Units
			if (updater.HasBeenUpdatedLess(m_units, m_manager.ReferenceFeedback))
				m_units.SetData(cr_info.ReferenceUnits, data.UtcTimeStamp, updater);
		}
	}
}

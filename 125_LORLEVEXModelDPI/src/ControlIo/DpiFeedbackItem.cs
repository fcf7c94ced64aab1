/*
 * Holds the feedback side of DPI control I/O: the current internal and scaled values, minimum and
 * maximum limits in internal and scaled form, and the units text. Conversion between internal and
 * scaled values uses the feedback scaling from the manager's current ReferenceFeedback data. When
 * that data changes, ReferenceFeedbackUpdated refreshes the limits and units from it and
 * recomputes the scaled current value. Each value is refreshed only when
 * updater.HasBeenUpdatedLess holds for that value against ReferenceFeedback. TryGetChangingData
 * resolves names after DpiControlIoClass has stripped the "Feedback_" prefix.
 */
using System.Diagnostics;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.ControlIo;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.ControlIo
{
	internal class DpiFeedbackItem : IStdDriveRefFdbkItem
	{
		/// <summary>
		/// Prefix of every path this item registers; DpiControlIoClass strips this same text before
		/// calling TryGetChangingData.
		/// </summary>
		public const string s_PathPrefix = "Feedback_";
		#region Template Lines

		private const string s_PathInternalMinimumSuffix = "InternalMinimum";
		private const string s_PathScaledMinimumSuffix = "ScaledMinimum";
		private const string s_PathInternalMaximumSuffix = "InternalMaximum";
		private const string s_PathScaledMaximumSuffix = "ScaledMaximum";
		private const string s_PathUnitsSuffix = "Units";
		private IDpiControlIoClass m_manager;
		private FeedbackInternalValue m_internalValue;
		private FeedbackScaledValue m_scaledValue;
		private ReferenceFeedbackInternalLimit m_internalMinimum;
		private ReferenceFeedbackScaledLimit m_scaledMinimum;
		private ReferenceFeedbackInternalLimit m_internalMaximum;
		private ReferenceFeedbackScaledLimit m_scaledMaximum;
		private ReferenceFeedbackStringValue m_units;

		#endregion

		public DpiFeedbackItem(IDpiControlIoClass manager)
		{
			m_manager = manager;
			// The two current values get only the prefix as their path argument, while each limit
			// and the units value get the prefix plus a suffix, e.g. "Feedback_InternalMaximum".
			m_internalValue = new FeedbackInternalValue(this, s_PathPrefix);
			m_scaledValue = new FeedbackScaledValue(this, s_PathPrefix);
			m_internalMinimum = new ReferenceFeedbackInternalLimit(this, s_PathPrefix + s_PathInternalMinimumSuffix, Properties.Resources.Desc_FdbkInternalMin);
			m_scaledMinimum = new ReferenceFeedbackScaledLimit(this, s_PathPrefix + s_PathScaledMinimumSuffix, Properties.Resources.Desc_FdbkScaledMin);
			m_internalMaximum = new ReferenceFeedbackInternalLimit(this, s_PathPrefix + s_PathInternalMaximumSuffix, Properties.Resources.Desc_FdbkInternalMax);
			m_scaledMaximum = new ReferenceFeedbackScaledLimit(this, s_PathPrefix + s_PathScaledMaximumSuffix, Properties.Resources.Desc_FdbkScaledMax);
			m_units = new ReferenceFeedbackStringValue(this, s_PathPrefix + s_PathUnitsSuffix, Properties.Resources.Desc_FeedbackUnits);
		}

		#region IStdDriveRefFdbkItem Members

		public IStdDriveControlIoClass Manager
		{
			[DebuggerStepThrough]
			get { return m_manager; }
		}

		public IStdDriveRefFdbkDataValue<Int32Float> InternalValue
		{
			[DebuggerStepThrough]
			get { return m_internalValue; }
		}

		public IStdDriveRefFdbkDataValue<double> ScaledValue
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
			// Uses the feedback scaling of the manager's current ReferenceFeedback value, not the
			// reference scaling that DpiReferenceItem uses.
			return m_manager.ReferenceFeedback.Data.Value.GetFeedbackScaled(internalData);
		}

		public Result TryConvertScaledToInternal(Datum<double> scaledData, out Datum<Int32Float> internalData)
		{
			// Reverse direction, delegated to TryGetFeedbackInternal; its Result is passed back
			// unchanged.
			return m_manager.ReferenceFeedback.Data.Value.TryGetFeedbackInternal(scaledData, out internalData);
		}

		#endregion

		#region Template Lines

		/// <summary>
		/// Expects a suffix only, e.g. "Units" for "Feedback_Units". The match is exact and
		/// case-sensitive, and an unknown name returns false with changingData null.
		/// </summary>
		internal bool TryGetChangingData(string pathId, out IChangingData changingData)
		{
			changingData = null;
			switch (pathId)
			{
				case "InternalValue": changingData = m_internalValue; break;
				case "ScaledValue": changingData = m_scaledValue; break;
				case s_PathInternalMaximumSuffix: changingData = MaximumInternalValue; break;
				case s_PathInternalMinimumSuffix: changingData = MinimumInternalValue; break;
				case s_PathScaledMaximumSuffix: changingData = MaximumScaledValue; break;
				case s_PathScaledMinimumSuffix: changingData = MinimumScaledValue; break;
				case s_PathUnitsSuffix: changingData = Units; break;
			}

			return (changingData != null);
		}

		#endregion

		public void ReferenceFeedbackUpdated(Datum<IReferenceFeedbackInfo> data, UpdatedDataSet updater)
		{
			// The info is read once and reused below; every value set here takes its timestamp
			// from data, not from the info.
			IReferenceFeedbackInfo cr_info = data.Value;

			// Feedback Internal Max
			if (updater.HasBeenUpdatedLess(m_internalMaximum, m_manager.ReferenceFeedback))
			{
				// The internal limit datum is built from FeedbackMaximum with the
				// reference-feedback datum's timestamp, and the scaled limit is derived from that
				// same datum, so the pair stays consistent.
				var val = m_internalMaximum.GetData(cr_info.FeedbackMaximum, data.UtcTimeStamp);
				m_internalMaximum.SetData(val, updater);					
				m_scaledMaximum.SetData(cr_info.GetFeedbackScaled(val), updater);
			}

			// Feedback Internal Min
			if (updater.HasBeenUpdatedLess(m_internalMinimum, m_manager.ReferenceFeedback))
			{
				// Same pattern as the maximum: the internal minimum is set first, and the scaled
				// minimum is derived from it.
				var val = m_internalMinimum.GetData(cr_info.FeedbackMinimum, data.UtcTimeStamp);
				m_internalMinimum.SetData(val, updater);
				m_scaledMinimum.SetData(cr_info.GetFeedbackScaled(val), updater);
			}

			// Feedback Units
			if (updater.HasBeenUpdatedLess(m_units, m_manager.ReferenceFeedback))
				m_units.SetData(cr_info.FeedbackUnits, data.UtcTimeStamp, updater);

			if (updater.HasBeenUpdatedLess(m_scaledValue, m_manager.ReferenceFeedback))
			{
				// New scaling can change the scaled value even when the internal value has not
				// changed, so it is recomputed from the present InternalValue.Data; the internal
				// value itself is left as it is.
				var val = cr_info.GetFeedbackScaled(InternalValue.Data);
				m_scaledValue.SetData(val, updater);
			}
		}
	}
}

/*
 * Presents the control I/O data of a DPI module: status and command bits, the control bar, two
 * common-status values, a reference item, a feedback item and a definition-data-update value.
 * Initialize builds all of them only when the owner's peripheral ports report support; otherwise
 * it returns Version0 and every field stays null. TryGetChangingData maps a path id to one of
 * these values and passes "Reference_" and "Feedback_" paths on to the two items.
 * ReferenceFeedbackUpdated is handed to SingleSync together with ReferenceFeedback, and it passes
 * each reference-feedback datum to the definition-data-update value, the reference item and the
 * feedback item, in that order.
 */
using System;
using System.Diagnostics;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.ControlIo;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.ControlIo
{
	internal class DpiControlIoClass : DpiModuleData, IDpiControlIoClass, IMultiKeyModuleData
	{
		#region Template Lines

		internal const string IDpiControlIoGuid = "C452D62C-AC47-4493-BAE2-FD4AF9EB1E8E"; // 0xC452D62C, 0xAC47, 0x4493, 0xBA, 0xE2, 0xFD, 0x4A, 0xF9, 0xEB, 0x1E, 0x8E
		private const string s_PathControlBar = "ControlBar";
		private DpiFeedbackItem m_feedbackItem;
		private DpiReferenceItem m_referenceItem;
		private StdDriveControlBarValue m_controlBar;
		private DpiStatusBitsValue m_statusBits;
		private DpiCommandBitsValue m_commandBits;
		private DpiReferenceFeedbackValue m_referenceFeedback;
		private DpiDefinitionDataUpdateValue m_defintionDataUpdate;
		private SingleSync m_referenceFeedbackSync;

		#endregion

		public DpiControlIoClass()
			: base(new Guid(IDpiControlIoGuid))
		{

		}

		protected override Version Initialize(TaskToken token)
		{
			// The base initialization runs before the support check, and its return value is
			// ignored; this class reports its own ObjectVersion instead.
			base.Initialize(token);

			// When unsupported, nothing below is created, so every data property returns null and
			// TryGetChangingData returns false for every path.
			if (!IsSupported)
				return Math2.Version0;

			m_referenceFeedback = new DpiReferenceFeedbackValue(this);
			m_defintionDataUpdate = new DpiDefinitionDataUpdateValue(this);
			CommonStatus = new StdDriveCommonStatusValue(this);
			DpiCommonStatus = new DpiCommonStatusValue(this);

			m_referenceItem = new DpiReferenceItem(this);
			m_feedbackItem = new DpiFeedbackItem(this);
			// The control bar's path is the same s_PathControlBar constant that TryGetChangingData
			// matches, so a lookup by "ControlBar" finds it.
			m_controlBar = new StdDriveControlBarValue(this, s_PathControlBar, StdDriveControlBarInfo.DefaultDpiControlBar);
			m_statusBits = new DpiStatusBitsValue(this);
			// Status bits take the read source of the node's StatusFeedback.
			m_statusBits.ReadSource = Node.StatusFeedback.ReadSource;
			m_commandBits = new DpiCommandBitsValue(this);
			// Created last, after m_defintionDataUpdate, m_referenceItem and m_feedbackItem exist,
			// because ReferenceFeedbackUpdated dereferences all three.
			m_referenceFeedbackSync = SingleSync.Create(ReferenceFeedback, ReferenceFeedbackUpdated);

			return ObjectVersion;
		}

		public override bool IsSupported
		{
			get
			{
				return PeripheralPorts.IsSupported;
			}
		}

		/// <summary>
		/// Prefixes are matched ordinally, so case must match. The prefix is stripped and the item
		/// resolves the rest, e.g. "Reference_ScaledMaximum" becomes "ScaledMaximum" in
		/// m_referenceItem. Other ids go through the switch; an unknown id leaves changingData null
		/// and returns false.
		/// </summary>
		public override bool TryGetChangingData(string pathId, out IChangingData changingData)
		{
			changingData = null;
			if (pathId.StartsWith("Reference_", StringComparison.Ordinal))
			{
				pathId = pathId.Substring("Reference_".Length);
				return m_referenceItem != null && m_referenceItem.TryGetChangingData(pathId, out changingData);
			}

			if (pathId.StartsWith("Feedback_", StringComparison.Ordinal))
			{
				pathId = pathId.Substring("Feedback_".Length);
				return m_feedbackItem != null && m_feedbackItem.TryGetChangingData(pathId, out changingData);
			}

			switch (pathId)
			{
				case "DpiCommonStatus": changingData = DpiCommonStatus; break;
				case "StdDriveCommonStatus": changingData = CommonStatus; break;
				case s_PathControlBar: changingData = ControlBar; break;
				case "StatusBits": changingData = Status; break;
				case "CommandBits": changingData = Command; break;
				case "ReferenceFeedback": changingData = ReferenceFeedback; break;
				case "DefinitionDataUpdate": changingData = DefinitionDataUpdate; break;
			}

			return changingData.IsNotNull();
		}

		public override string Description
		{
			get
			{
				return Properties.Resources.ControlIo_Description;
			}
		}

		/// <summary>
		/// Returns a fresh instance built through the public constructor; no field of this object
		/// is carried over.
		/// </summary>
		protected override CacheableObject CloneWithoutData()
		{
			return new DpiControlIoClass();
		}

		#region IMultiKeyModuleData Members

		/// <summary>
		/// Two extra keys, the DPI and the StdDrive control I/O interface GUIDs, let the object be
		/// found under either interface; a new array is built on each read.
		/// </summary>
		public System.Collections.Generic.IEnumerable<System.Guid> SecondaryKeys
		{
			get
			{
				return new Guid[2]
			    {
			        typeof (IDpiControlIoClass).GUID,
			        typeof (IStdDriveControlIoClass).GUID
			    };
			}
		}

		#endregion

		#region IDpiControlIoClass Members

		public IDpiCommonStatus DpiCommonStatus { get; private set; }

		public IDpiReferenceFeedbackValue ReferenceFeedback
		{
			[DebuggerStepThrough]
			get { return m_referenceFeedback; }
		}

		/// <summary>
		/// Read from Owner on each access; IsSupported, and so Initialize, depend on it.
		/// </summary>
		public Model.DPI.PeripheralPorts.IDpiPeripheralPortsClass PeripheralPorts
		{
			[DebuggerStepThrough]
			get { return Owner.PeripheralPorts; }
		}

		#endregion

		#region IStdDriveControlIoClass Members

		public IStdDriveCommandValue Command
		{
			[DebuggerStepThrough]
			get { return m_commandBits; }
		}

		public IStdDriveReferenceItem Reference
		{
			[DebuggerStepThrough]
			get { return m_referenceItem; }
		}

		public IStdDriveStatusValue Status
		{
			[DebuggerStepThrough]
			get { return m_statusBits; }
		}

		public IStdDriveCommonStatusValue CommonStatus { get; private set; }

		public IStdDriveRefFdbkItem Feedback
		{
			[DebuggerStepThrough]
			get { return m_feedbackItem; }
		}

		public IStdDriveControlBarValue ControlBar
		{
			[DebuggerStepThrough]
			get { return m_controlBar; }
		}

		public IChangingData<int> DefinitionDataUpdate
		{
			[DebuggerStepThrough]
			get { return m_defintionDataUpdate; }
		}

		#endregion

		/// <summary>
		/// Passes one reference-feedback datum, with the same updater, first to the
		/// definition-data-update value, then to the reference item, then to the feedback item, so
		/// all three work from the same scaling info.
		/// </summary>
		private void ReferenceFeedbackUpdated(Datum<IReferenceFeedbackInfo> data, UpdatedDataSet updater)
		{
			m_defintionDataUpdate.ReferenceFeedbackUpdated(data, updater);
			m_referenceItem.ReferenceFeedbackUpdated(data, updater);
			m_feedbackItem.ReferenceFeedbackUpdated(data, updater);
		}
	}
}

namespace LORLEVEX.Model.DSI.ControlIo
{
    using System;
    using System.Linq;
    using System.Threading;
    using LORLEVEX.Model.Core;
    using LORLEVEX.Model.DSI.Node;
    using LORLEVEX.Utilities;

	/// <summary>
	/// Counts changes to the reference/feedback definition, so the shown values can tell when the
	/// scaling was redefined.
	/// </summary>
	internal class DsiDefinitionDataUpdateValue : BasicChangingData<Int32, IDsiControlIoClass>
	{
		#region Constants
		public const String PathName = "DefinitionDataUpdate";
		private Int32 m_updateCount = 0;
		#endregion

		public DsiDefinitionDataUpdateValue(IDsiControlIoClass owner)
			: base(owner, PathName)
		{
		}

		/// <summary>
		/// Reading this value goes through the ReferenceFeedback source, so the count is refreshed
		/// by that same read.
		/// </summary>
		public override IReadable ReadSource
		{
			get { return base.Manager.ReferenceFeedback.ReadSource; }
			set { throw new NotSupportedException("read source is from this.Manager.ReferenceFeedback"); }
		}

		public override Datum<Int32> GetData(Int32 value, DateTime utcTimeStamp)
		{
            return new Datum<Int32>(value, value.ToLocalString(), value, utcTimeStamp);
		}
		public override String Description
		{
			get { return LORLEVEX.Model.DSI.Properties.Resources.Desc_RefFdbkDefinitionCount; }
		}
		public override Datum<Int32> Default
		{
			get { return GetData(0, DateTime.MinValue); }
		}

		public void ReferenceFeedbackUpdated(Datum<DsiReferenceFeedback> data, UpdatedDataSet updater)
		{
			//
			// The reference feedback definitions may only be updated when the reference is loaded or the port is reselected.
			// When this happens, the ReferenceFeedback value on IDsiControlIoClass is only updated from 
			// IDsiRefFdbkDefinitionValue.Data.  Only then do we want to update the control.
			//
			if (updater.HasBeenUpdatedLess(this, base.Manager.ReferenceFeedback))
			{
				// Without a change the current count is set again with the new timestamp.
				Int32 count = this.m_updateCount;
				if (updater.DidValueChange(base.Manager.ReferenceFeedback))
				{
					// Interlocked keeps the increments exact if callbacks overlap.
					count = Interlocked.Increment(ref this.m_updateCount);
				}
				this.SetData(GetData(count, data.UtcTimeStamp), updater);
			}
		}
	}
}

/*
 * Presents a node's status feedback as changing data, registered under the path name
 * StatusFeedback, whose value is a read-only list of pairs of a status and a 16-bit number.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.ControlIo;
using LORLEVEX.Model.DSI.Properties;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.Node {
	internal class DsiStatusFeedback : BasicChangingData<IReadOnlyList<Tuple<DsiCommonStatuses, UInt16>>,IDsiNode>, IDsiStatusFeedback {
		internal const String PathName = "StatusFeedback";

		public override String Description
		{
			get
			{
				return Resources.StatusFeedback_Desc;
			}
		}

		public DsiStatusFeedback(IDsiNode owner) : base(owner, PathName) { 
		}

		/// <summary>
		/// Wraps the value with the given timestamp and an empty string as the datum's second
		/// argument.
		/// </summary>
		public override Datum<IReadOnlyList<Tuple<DsiCommonStatuses, UInt16>>> GetData(IReadOnlyList<Tuple<DsiCommonStatuses, UInt16>> value, DateTime utcTimeStamp) {
			return new Datum<IReadOnlyList<Tuple<DsiCommonStatuses, UInt16>>>(value, String.Empty, utcTimeStamp);
		}

		public override Datum<IReadOnlyList<Tuple<DsiCommonStatuses, UInt16>>> Default
		{
			get
			{
				// A new empty list stamped with DateTime.MinValue, the earliest possible time,
				// each time it is read.
				return GetData(new List<Tuple<DsiCommonStatuses, UInt16>>().AsReadOnly(), DateTime.MinValue);
			}
		}
	}
}

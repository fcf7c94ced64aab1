/*
 * Event data for one pass of updates; the constructor copies the sequence into a new list, so
 * later changes to it don't show.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace LORLEVEX.Model.Core {
	[System.Diagnostics.DebuggerStepThrough]
	public class UpdaterEventArgs : EventArgs {
		public ReadOnlyCollection<UpdateInfo> CurrentUpdates { get; private set; }

		public UpdaterEventArgs(IEnumerable<UpdateInfo> currentUpdates) {
			CurrentUpdates = new ReadOnlyCollection<UpdateInfo>(new List<UpdateInfo>(currentUpdates));
		}
	}
}

/*
 * Event argument classes. One carries a dictionary of error messages keyed by
 * StepInfo.ErrorIconUpdateKey, and the other carries a single StepInfo. Both expose their payload
 * as public fields.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PF755ProfileWizard
{
	public class ErrorIconUpdateEventArgs : EventArgs
	{
		public Dictionary<StepInfo.ErrorIconUpdateKey, string> Errors;
		
		public ErrorIconUpdateEventArgs(Dictionary<StepInfo.ErrorIconUpdateKey, string> errors)
		{
			Errors = errors;
		}
	}
	
	public class StepInfoEventArgs : EventArgs
	{
		public StepInfo StepInfo;
		
		public StepInfoEventArgs(StepInfo stepInfo)
		{
			StepInfo = stepInfo;
		}
	}
}

using System;
using System.Collections.Generic;

namespace PF700VCProfileWizard
{
    /// <summary>The step whose state changed.</summary>
    public class StepInfoEventArgs : EventArgs
    {
        public StepInfo StepInfo;

        public StepInfoEventArgs(StepInfo stepInfo)
        {
            StepInfo = stepInfo;
        }
    }

    /// <summary>A step's errors and notices by where they show; the dictionary is handed over as
    /// is.</summary>
    public class ErrorIconUpdateEventArgs : EventArgs
    {
        public Dictionary<StepInfo.ErrorIconUpdateKey, string> Errors;

        public ErrorIconUpdateEventArgs(Dictionary<StepInfo.ErrorIconUpdateKey, string> errors)
        {
            Errors = errors;
        }
    }
}

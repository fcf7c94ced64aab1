using LORLEVEX.DrivePresentationModels.PresentationModels;
using System;

namespace LORLEVEX.DefaultPresentationBuilders.DpiNode
{
    /// <summary>
    /// Tells ModelChanged listeners whether the time zone changed (true) or only the date and time
    /// (false).
    /// </summary>
    public class CurrentTimeEventArgs : EventArgs, ICurrentTimeEventArgs
    {
        public bool UpdateTimeZone
        {
            get;
            set;
        }
    }
}

using System;

namespace ZalveLia.Acf.Core.DistributedComponents
{
    /// <summary>
    /// The progress event used to show the loading progress
    /// </summary>
    public class AcfSessioinProgressEventArgs : EventArgs
    {
        private int _currentStep;
        private int _totalStep;
        private string _message;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="currentStep">Indicates the current arrived step</param>
        /// <param name="totalStep">Indicates the max step</param>
        /// <param name="message">Indicates the additional information</param>
        public AcfSessioinProgressEventArgs(int currentStep, int totalStep, string message)
        {
            // Stored without checks. CurrentStep may exceed TotalStep and TotalStep may be zero,
            // so a percentage such as 3 * 100 / 12 = 25 must guard against division by zero.
            _currentStep = currentStep;
            _totalStep = totalStep;
            _message = message;
        }

        /// <summary>
        /// Gets the current arrived step
        /// </summary>
        public int CurrentStep { get { return _currentStep; } }

        /// <summary>
        /// Upper bound for CurrentStep, as passed to the constructor.
        /// </summary>
        public int TotalStep { get { return _totalStep; } }

        public string Message { get { return _message; } }

    }
}

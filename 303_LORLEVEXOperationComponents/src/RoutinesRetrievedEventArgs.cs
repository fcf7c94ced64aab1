using System;

namespace LORLEVEX.OperationComponents
{
    /// <summary>
    /// Event args for retrieving a routine
    /// </summary>
    public class RoutinesRetrievedEventArgs : EventArgs
    {
        /// <summary>
        /// Routine ID
        /// </summary>
        public string RoutineID { get; }
        
        /// <summary>
        /// The CompositeRoutine
        /// </summary>
        public CompositeRoutine Routine { get; }

        /// <summary>
        /// A simple constructor
        /// </summary>
        /// <param name="routineID">ID of routine associated</param>
        /// <param name="routine">the Composite Routine</param>
        public RoutinesRetrievedEventArgs(string routineID, CompositeRoutine routine)
        {
            // Stores both values as given, with no checks.
            RoutineID = routineID;
            Routine = routine;
        }
    }
}

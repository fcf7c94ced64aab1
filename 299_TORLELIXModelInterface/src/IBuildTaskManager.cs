using System;

namespace TORLELIX.ModelInterface
{
    /// <summary>
    /// Runs a build and raises events for its stages.
    /// </summary>
    public interface IBuildTaskManager
    {
        /// <summary>
        /// When checkOnly is true, the build is run as a check only. The return value reports the
        /// outcome.
        /// </summary>
        bool BuildExecute(bool checkOnly);

        /// <summary>Occurs when [pre build].</summary>
        event System.EventHandler<EventArgs> PreBuildEvent;

        /// <summary>Occurs when [build].</summary>
        event System.EventHandler<EventArgs> BuildEvent;

        /// <summary>Occurs when [post build].</summary>
        event System.EventHandler<EventArgs> PostBuildEvent;
    }
}

/*
 * Gives the assembly one shared log instance.
 */
namespace SELDALOR.GUI.Action
{
    using System;
    using LORLEVEX.Utilities.Logging;

    internal static class Logger
    {
        public static readonly Log Instance = Log.GetLogger();
    }
}

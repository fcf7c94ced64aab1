/*
 * Holds the identifiers of the package and its two command sets, as string constants for attribute
 * arguments and as Guid values for building CommandIDs.
 */
using System;

namespace SELDALOR.SimulatorManager.Vsx
{
    static class GuidList
    {
        public const string GuidSeldaLorSimulatorManagerVsxPkgString = "709f19ae-b91f-4643-802e-5b5bd67abefb";
        public const string GuidSeldaLorSimulatorManagerVsxCmdSetString = "ba89061c-0241-4153-80f7-c018fcd977e1";
        /// <summary>
        /// Private, so it is only used to build the Guid below.
        /// </summary>
        private const string GuidSeldaLorMicro800SimulatorVsxCmdSetString = "C6CB9E4E-4E51-4D81-93A0-E3C44BB44334";
        /// <summary>
        /// This literal duplicates GuidSeldaLorSimulatorManagerVsxCmdSetString, so the two have to
        /// be changed together.
        /// </summary>
        public static readonly Guid
            GuidSeldaLorSimulatorManagerVsxCmdSet =
                new Guid("ba89061c-0241-4153-80f7-c018fcd977e1");
        /// <summary>
        /// Built from the private string constant, so that constant is its only source.
        /// </summary>
        public static readonly Guid GuidSeldaLorMicro800SimulatorVsxCmdSet =
            new Guid(GuidSeldaLorMicro800SimulatorVsxCmdSetString);
    }//class GuidList
}

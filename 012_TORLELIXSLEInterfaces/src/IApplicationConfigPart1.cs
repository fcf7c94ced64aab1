using System;
using System.Collections.Generic;

namespace TORLELIX.SLE.Interfaces
{
    /// <summary>
    /// Application Configuration Part 1 represeents either single classic safety device as a block in a diagram
    /// or first stage/level logic maniplation.
    /// </summary>
    public interface IApplicationConfigPart1 : ISafetyLogicEditorFileConfig
    {
        /// <summary>
        /// Enumerate the collection of SMF 
        /// </summary>
        IEnumerable<SMFParams> SMFConfigData { get; }

         /// <summary>
        /// Enumerates the collection of LLA 
        /// </summary>
        IEnumerable<LLAParams> LLAConfigData { get;  }

        /// <summary>
        /// Set SMF indexed params 
        /// </summary>
        /// <param name="smfUnit">SMF Params</param>
        /// <param name="index">Index within range</param>
        void SetSMFParams(SMFParams smfUnit, int index);

        /// <summary>
        /// Set LLA indexed params 
        /// </summary>
        /// <param name="llaUnit">LLA Params</param>
        /// <param name="index">Index wit index</param>
        void SetLLAParams(LLAParams llaUnit, int index);

        /// <summary>
        /// Get SMF indexed params.
        /// </summary>
        /// <param name="index">Index</param>
        /// <returns>SMF Params.</returns>
        SMFParams GetSMFParams(int index);

        /// <summary>
        /// Get LLA indexed params
        /// </summary>
        /// <param name="index">Index</param>
        /// <returns>LLA Params</returns>
        LLAParams GetLLAParams(int index);
    }
}

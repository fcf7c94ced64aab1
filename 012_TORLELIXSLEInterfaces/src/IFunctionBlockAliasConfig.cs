using System;

namespace TORLELIX.SLE.Interfaces
{
    /// <summary>
    /// An interface for SMF/SOF Alias Name
    /// </summary>
    public interface IFunctionBlockAliasConfig : ISafetyLogicEditorFileConfig
    {
        /// <summary>
        /// Version of SMFSOFAliasNames
        /// </summary>
        ushort Version { get; set; }

        /// <summary>
        /// Set SMF alias
        /// </summary>
        /// <param name="instanceId">instance Id></param>
        /// <param name="alias">Alias</param>
        void SetSMFAlias(int instanceId, string alias);

        /// <summary>
        /// Set SOF Alias
        /// </summary>
        /// <param name="instanceId">instance Id</param>
        /// <param name="alias">Alias</param>
        void SetSOFAlias(int instanceId, string alias);

        /// <summary>
        /// Get SMF Alias
        /// </summary>
        /// <param name="instanceId">instance Id</param>
        /// <returns>Alias</returns>
        string GetSMFAlias(int instanceId);

        /// <summary>
        /// Get SOF Alias
        /// </summary>
        /// <param name="instanceId">instanceId</param>
        /// <returns>alias</returns>
        string GetSOFAlias(int instanceId);
    }
}

namespace SELDALOR.InstructionLibrary.Context
{
    using System.Collections.Generic;
    using System.Linq;
    using SELDALOR.InstructionLibrary.Context.Properties;
    using SELDALOR.InstructionLibrary.Context.SettingsStore;

    /// <summary>
    /// User settings store using application settings.
    /// </summary>
    public class ApplicationUserSettingsStore : IUserSettingsStore
    {
        /// <summary>
        /// Only set by LoadSettings; every other member dereferences it, so LoadSettings must run
        /// first.
        /// </summary>
        private InstructionRepository repository;

        #region IUserSettingsStore Members

        /// <summary>
        /// Load user settings from source
        /// </summary>
        public void LoadSettings()
        {
            // Reload discards in-memory values so the store reads what is currently persisted.
            Settings.Default.Reload();
            // A null repository means no value for this version; Upgrade pulls the previous
            // version's user settings forward.
            if (Settings.Default.Repository == null)
                Settings.Default.Upgrade();
            // Falls back to an empty repository so later lookups never see null.
            this.repository = Settings.Default.Repository ?? new InstructionRepository();
        }

        /// <summary>
        /// Save user settings to source
        /// </summary>
        public void SaveSettings()
        {
            // Reassigning the same instance marks the setting as changed so Save writes it even
            // after in-place edits.
            Settings.Default.Repository = this.repository;
            Settings.Default.Save();
        }

        /// <summary>
        /// Get favorite instructions
        /// </summary>
        /// <param name="moniker">moniker of host application</param>
        /// <returns>list of instructions</returns>
        public List<string> GetFavoriteInstructions(string moniker)
        {
            var host = this.GetMonikerHost(moniker);
            // The host is never null here, but its favourites may be when no favourites category
            // exists yet.
            return host != null ? host.GetFavoriates() : null;
        }

        /// <summary>
        /// Set favorite instructions
        /// </summary>
        /// <param name="moniker">moniker of host application</param>
        /// <param name="favorites">list of favorite instructions to save</param>
        public void SetFavoriteInstructions(string moniker, List<string> favorites)
        {
            // Setting favourites for an unknown moniker creates its host as a side effect.
            var host = this.GetMonikerHost(moniker);
            if (host != null)
            {
                host.SetFavoriate(favorites);
            }
        }

        /// <summary>
        /// Get instruction catetories
        /// </summary>
        /// <param name="moniker">moniker of host application</param>
        /// <returns>list of categories</returns>
        public List<InstructionCategory> GetInstructionCatetories(string moniker)
        {
            var host = this.GetMonikerHost(moniker);
            return host != null ? host.Categories : null;
        }

        /// <summary>
        /// Set instruction categoreis
        /// </summary>
        /// <param name="moniker">moniker of host application</param>
        /// <param name="categories">list of instruction categories</param>
        public void SetInstructionCatetories(string moniker, List<InstructionCategory> categories)
        {
            var host = this.GetMonikerHost(moniker);
            if (host == null)
                return;
            // Replaces the list by reference; later edits to the caller's list show up in the
            // saved data.
            host.Categories = categories;
        }
        #endregion

        /// <summary>
        /// Gets or creates the host for a moniker, so callers always receive a host and the
        /// repository gains one entry per new moniker. Matching is ordinal and case-sensitive; a
        /// host with a null Moniker throws here.
        /// </summary>
        private InstructionHost GetMonikerHost(string moniker)
        {
            var host = this.repository.InstructionHosts.FirstOrDefault(i => i.Moniker.Equals(moniker));
            if (host == null)
            {
                host = new InstructionHost { Moniker = moniker };
                this.repository.InstructionHosts.Add(host);
            }
            return host;
        }
    }
}

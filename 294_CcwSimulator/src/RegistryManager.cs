/*
 * Reads and writes the simulator's boolean settings, and reads the UI language LCID, in the
 * current user's registry through a replaceable wrapper. Each setting property reads or writes one
 * named value under the simulator key, with its own default when the key or the value is missing.
 * GetLanguage reads a separate key and returns an LCID from a fixed supported list, falling back
 * to English.
 */
using System.Linq;
using Ccw.Simulator.Interface;
using Microsoft.Win32;

namespace Ccw.Simulator
{
    public class RegistryManager : IRegistryManager
    {
        /// <summary>
        /// GetLanguage returns only one of these seven LCIDs.
        /// </summary>
        private const int EnglishLcid = 1033;
        private const int GermanLcid = 1031;
        private const int SpanishLcid = 3082;
        private const int FranchLcid = 1036;
        private const int ItalianLcid = 1040;
        private const int PortugueseLcid = 1046;
        private const int ChineseLcid = 2052;

        /// <summary>
        /// Default wrapper over the real registry; the RegWrapper setter replaces it.
        /// </summary>
        private IRegistryWrapper registryWrapper = new RegistryWrapper();

        public IRegistryWrapper RegWrapper
        {
            private get { return this.registryWrapper; }
            set { this.registryWrapper = value; }
        }

        public bool IsBlockSwitchMode
        {
            // Defaults differ between settings: block switch and I/O interface default to false,
            // while keep inputs and show in taskbar default to true.
            get { return this.GetRegKeyValue(ConsistentString.BlockSwitchModeMessagePropertyName, false); }
            set { this.SetRegKeyValue(ConsistentString.BlockSwitchModeMessagePropertyName, value); }
        }

        public bool IsKeepInputs
        {
            get { return this.GetRegKeyValue(ConsistentString.KeepInputsPropertyName, true); }
            set { this.SetRegKeyValue(ConsistentString.KeepInputsPropertyName, value); }
        }

        public bool IsIoEnterfaceEnabled
        {
            get { return this.GetRegKeyValue(ConsistentString.EnableIoInterfacePropertyName, false); }
            set { this.SetRegKeyValue(ConsistentString.EnableIoInterfacePropertyName, value); }
        }

        public bool IsShowInTaskbar
        {
            get { return this.GetRegKeyValue(ConsistentString.DisplayInTaskbarPropertyName, true); }
            set { this.SetRegKeyValue(ConsistentString.DisplayInTaskbarPropertyName, value); }
        }

        private void SetRegKeyValue(string name, bool value)
        {
            // Opens the key for writing and creates it if absent. If both calls return null, the
            // value is not written and no error is raised.
            var key = this.RegWrapper.OpenSubKey(ConsistentString.SimulatorRegistryKeyPath, RegistryKeyPermissionCheck.ReadWriteSubTree);
            if (key == null)
            {
                key = this.RegWrapper.CreateSubKey(ConsistentString.SimulatorRegistryKeyPath);
            }

            if (key != null)
            {
                // A bool passed to SetValue is stored as its text, "True" or "False", which is the
                // form GetRegKeyValue compares against.
                this.RegWrapper.SetValue(key, name, value);
            }
        }

        private bool GetRegKeyValue(string name, bool defaultValue)
        {
            var key = this.RegWrapper.OpenSubKey(ConsistentString.SimulatorRegistryKeyPath, RegistryKeyPermissionCheck.ReadWriteSubTree);
            if (key == null)
            {
                return defaultValue;
            }

            var value = this.RegWrapper.GetRegKeyValue(key, name);
            if (value == null)
            {
                return defaultValue;
            }

            // Case-insensitive match on "True"; any other stored value, such as a numeric 1, reads
            // as false.
            if (value.ToString().ToUpper().Equals(ConsistentString.TrueString.ToUpper()))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Get the Language LCID from registry
        /// </summary>
        /// <returns> Language LCID</returns>
        public int GetLanguage()
        {
            var key = this.RegWrapper.OpenSubKey(ConsistentString.UILanguageKeyPath, RegistryKeyPermissionCheck.ReadSubTree);

            if (key == null)
            {
                return EnglishLcid;
            }

            var value = this.RegWrapper.GetRegKeyValue(key, ConsistentString.UILanguagePropertyName);
            if (value == null)
            {
                return EnglishLcid;
            }

            int lcid;
            // For example, a stored "1031" returns 1031, while "1041" or "abc" returns 1033.
            if (!int.TryParse(value.ToString(), out lcid))
            {
                return EnglishLcid;
            }

            int[] lcidOfAllSupportedLanguages =
            {
                EnglishLcid,
                GermanLcid,
                SpanishLcid,
                FranchLcid,
                ItalianLcid,
                PortugueseLcid,
                ChineseLcid
            };

            if (!lcidOfAllSupportedLanguages.Contains(lcid))
            {
                return EnglishLcid;
            }

            return lcid;
        }
    }
}

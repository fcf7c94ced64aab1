namespace ZalveLia.Acf.VsxBase.Utility
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using EnvDTE;
    using ZalveLia.Acf.Fieldbus.Debug;

    /// <summary>
    /// The shell debugger's breakpoints that stand for ACF breakpoints. The shell knows no ACF
    /// location, so each ACF breakpoint is handed to the debugger as an address breakpoint with an
    /// address of its own ("0x" and eight hex digits), which is also the debugger breakpoint's name;
    /// the breakpoint manager frees the address when it drops the breakpoint.
    /// </summary>
    public static class Breakpoint
    {
        private const string AddressPrefix = "0x";
        private static readonly HashSet<uint> _usedAddresses = new HashSet<uint>();

        /// <summary>True when the name has the form of an address this class gives out.</summary>
        public static bool IsVsBreakpointAddress(string name)
        {
            uint address;
            return TryParseAddress(name, out address);
        }

        /// <summary>Gives the address back, so a later breakpoint may take it.</summary>
        public static void FreeAddress(string name)
        {
            uint address;
            if (TryParseAddress(name, out address))
            {
                lock (_usedAddresses)
                {
                    _usedAddresses.Remove(address);
                }
            }
        }

        /// <summary>
        /// Creates the debugger breakpoint of an ACF breakpoint: named after a free address, tagged
        /// with the given name, enabled as the ACF breakpoint is. Null when there is no debugger
        /// (no shell) or the debugger refuses it.
        /// </summary>
        public static EnvDTE.Breakpoint CreateVsBreakpoint(IAcfBreakpoint breakpoint, string name)
        {
            if (breakpoint == null)
            {
                throw new ArgumentNullException("breakpoint");
            }
            DTE dte = Utilities.GetGlobalService(typeof(DTE)) as DTE;
            Debugger debugger = dte != null ? dte.Debugger : null;
            if (debugger == null)
            {
                return null;
            }
            string address = AllocateAddress();
            try
            {
                Breakpoints created = debugger.Breakpoints.Add(Address: address);
                EnvDTE.Breakpoint vsBreakpoint = created != null && created.Count > 0 ? created.Item(1) : null;
                if (vsBreakpoint == null)
                {
                    FreeAddress(address);
                    return null;
                }
                vsBreakpoint.Name = address;
                vsBreakpoint.Tag = name;
                vsBreakpoint.Enabled = breakpoint.Enable;
                return vsBreakpoint;
            }
            catch (COMException)
            {
                FreeAddress(address);
                return null;
            }
        }

        /// <summary>The lowest address not in use, marked as used.</summary>
        private static string AllocateAddress()
        {
            lock (_usedAddresses)
            {
                uint address = 1;
                while (_usedAddresses.Contains(address))
                {
                    address++;
                }
                _usedAddresses.Add(address);
                return AddressPrefix + address.ToString("X8", CultureInfo.InvariantCulture);
            }
        }

        private static bool TryParseAddress(string name, out uint address)
        {
            address = 0;
            return name != null && name.Length == AddressPrefix.Length + 8 &&
                   name.StartsWith(AddressPrefix, StringComparison.OrdinalIgnoreCase) &&
                   uint.TryParse(name.Substring(AddressPrefix.Length), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out address);
        }
    }
}

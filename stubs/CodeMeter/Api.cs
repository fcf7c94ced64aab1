// Stand-in for the CodeMeter runtime's .NET API (the licence server and its containers), which
// is not rebuilt. It holds only the members that 011 (FTActivationBoost) and 341 (FTAProtOnly)
// call. It ALWAYS refuses: no container is ever found, no entry is ever opened, no licence is
// ever found, removed or imported. The names and values here are this stand-in's own.
using System;
using System.Threading;

namespace CodeMeter
{
    /// <summary>Error codes of this stand-in; 0 is no error.</summary>
    public enum ErrorCodes
    {
        None = 0,
        /// <summary>No licence server answers: every access is refused.</summary>
        NoLicenceServer = 101,
        /// <summary>A call was given no open entry.</summary>
        InvalidHandle = 102,
    }

    /// <summary>Second form of the error codes, same values.</summary>
    public enum ErrorCodes2
    {
        None = ErrorCodes.None,
        NoLicenceServer = ErrorCodes.NoLicenceServer,
        InvalidHandle = ErrorCodes.InvalidHandle,
    }

    public enum CmAccessOption
    {
        FirstContainer = 0,
    }

    public enum CmActLicenseControlOption
    {
    }

    [Flags]
    public enum CmGetBoxesOption
    {
        CmGetBoxesFirst = 1,
        CmGetBoxesNext = 2,
    }

    [Flags]
    public enum CmCheckEventsOption
    {
        DeviceArrival = 1,
        DeviceRemoval = 2,
        DeviceListExpired = 4,
        DeviceListChecked = 8,
        ServiceQuit = 16,
    }

    public static class CmAccess
    {
        [Flags]
        public enum Option
        {
            CmAccessDefault = 0,
            CmAccessWithCertifiedTime = 1,
            CmAccessUniqueTest = 2,
        }
    }

    /// <summary>What an access asks for.</summary>
    public class CmAccess2
    {
        public CmAccess.Option Ctrl;
        public uint FirmCode;
        public uint ProductCode;
        public ushort BoxMask;
        public uint SerialNumber;
    }

    /// <summary>A container found by CmGetBoxes.</summary>
    public class CmBoxInfo
    {
        public ushort BoxMask;
        public uint SerialNumber;
    }

    /// <summary>An open entry. This stand-in never opens one.</summary>
    public sealed class HCMSysEntry
    {
        private HCMSysEntry()
        {
        }
    }

    public class Api
    {
        private ErrorCodes lastError = ErrorCodes.None;

        /// <summary>Always refused: returns null and sets NoLicenceServer.</summary>
        public HCMSysEntry CmAccess2(CmAccessOption option, CmAccess2 access)
        {
            lastError = ErrorCodes.NoLicenceServer;
            return null;
        }

        /// <summary>No container is ever present.</summary>
        public CmBoxInfo[] CmGetBoxes(HCMSysEntry entry, CmGetBoxesOption option)
        {
            lastError = entry == null ? ErrorCodes.InvalidHandle : ErrorCodes.NoLicenceServer;
            return new CmBoxInfo[0];
        }

        /// <summary>Checking, removing or importing a licence is always refused.</summary>
        public bool CmActLicenseControl(HCMSysEntry entry, CmActLicenseControlOption option, uint value)
        {
            return Refuse(entry);
        }

        public bool CmActLicenseControl(HCMSysEntry entry, CmActLicenseControlOption option, byte[] data)
        {
            return Refuse(entry);
        }

        public bool CmSetCertifiedTimeUpdate(HCMSysEntry entry, string server)
        {
            return Refuse(entry);
        }

        public bool CmRelease(HCMSysEntry entry)
        {
            return Refuse(entry);
        }

        /// <summary>
        /// Waits for a device event. No container is ever plugged into this stand-in, so it
        /// never returns.
        /// </summary>
        public CmCheckEventsOption CmCheckEvents(CmCheckEventsOption events)
        {
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        public ErrorCodes CmGetLastErrorCode()
        {
            return lastError;
        }

        public ErrorCodes2 CmGetLastErrorCode2()
        {
            return (ErrorCodes2)lastError;
        }

        private bool Refuse(HCMSysEntry entry)
        {
            lastError = entry == null ? ErrorCodes.InvalidHandle : ErrorCodes.NoLicenceServer;
            return false;
        }
    }
}

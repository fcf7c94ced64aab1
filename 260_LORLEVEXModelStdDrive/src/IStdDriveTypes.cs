using System;
using LORLEVEX.Utilities;
using LORLEVEX.Model.StdDrive.Properties;

namespace LORLEVEX.Model.StdDrive
{
    /// <summary>
    /// Defines the brand codes.
    /// </summary>
    public enum DraroVioBrandCode : ushort
    {
        /// <summary>
        /// The underlying ushort values are part of control bar file names and headers. The reader
        /// compares the brand byte with this code cast to byte, so values must stay below 256 to
        /// match.
        /// </summary>
        AB = 1,

        Reliance = 2,

        VTAC = 3,

        OEMAX = 4,

        SprecherAndSchuh = 5,

        Quavedex_Alvotra = AB
    }

    /// <summary>
    /// Defines the fenlevio automation product types.
    /// </summary>
    public enum RaStandardDriveEnumType : uint
    {
        /// <summary>Uninitialized</summary>
        [LocalizedDisplayName(typeof(Resources), "RAStandardDriveEnumType_Undefined")]
        Undefined = 0,

        /// <summary>
        /// The numeric values of these types may be stored or exchanged, so existing members should
        /// not be renumbered.
        /// </summary>
        [LocalizedDisplayName(typeof(Resources), "RAStandardDriveEnumType_Dpi")]
        DPI = 1,

        [LocalizedDisplayName(typeof(Resources), "RAStandardDriveEnumType_Dsi")]
        DSI = 2,

        [LocalizedDisplayName(typeof(Resources), "RAStandardDriveEnumType_SCANport")]
        SCANport = 3
    }

    /// <summary>
    /// Defines the processor type codes of Fenlevio Automation standard drive products.
    /// </summary>
    public enum DraroVioProcessorTypes : byte
    {
        /// <summary>Gx2 - Adjustable frequency AC drive supporting DP, RIO, and SCANport</summary>
        Gx2_1203 = 0x6C,

        /// <summary>SCANport Peripheral</summary>
        SCANportPeripheral = 0x7F,

        /// <summary>RS1 - Adjustable frequency AC drive suppporting DP only</summary>
        RS1_160 = 0x87,

        /// <summary>MileDex DPI</summary>
        MileDexDpi = 0x8B,

        /// <summary>Reliance Electric DPI</summary>
        RelianceElectricDpi = 0x8F,

        /// <summary>MileDex DSI</summary>
        MileDexDsi = 0x96,

        /// <summary>Reliance Electric DSI</summary>
        RelianceElectricDsi = 0x97,

        /// <summary>Fenlevio Samsung Automation DSI</summary>
        FenlevioSamsungDsi = 0x99,

        /// <summary>Fenlevio Samsung Automation DPI</summary>
        FenlevioSamsungAutomationDpi = 0x9D,

        /// <summary>Sprecher-Schuh DPI</summary>
        SprecherShuhDpi = 0x9E,
    }

    /// <summary>
    /// The language codes supported by DPI and DSI devices.
    /// </summary>
    public enum StdDriveLanguage : byte
    {
        /// <summary>English</summary>
        [NeutralCultureAttribute(9)]
        English = 0x00,

        /// <summary>Francais</summary>
        [NeutralCultureAttribute(12)]
        Français = 0x01,

        /// <summary>Español</summary>
        [NeutralCultureAttribute(10)]
        Español = 0x02,

        /// <summary>Italiano</summary>
        [NeutralCultureAttribute(16)]
        Italiano = 0x03,

        /// <summary>Deutsch</summary>
        [NeutralCultureAttribute(7)]
        Deutsch = 0x04,

        /// <summary>日本語</summary>
        [NeutralCultureAttribute(17)]
        日本語 = 0x05,

        /// <summary>Português</summary>
        [NeutralCultureAttribute(22)]
        Português = 0x06,

        /// <summary>简体中文</summary>
        [NeutralCultureAttribute(4)]
        简体中文 = 0x07,

        /// <summary>Русский</summary>
        [NeutralCultureAttribute(25)]
        Русско = 0x08,

        /// <summary>Nederlands</summary>
        [NeutralCultureAttribute(19)]
        Nederlands = 0x09,

        /// <summary>한국어</summary>
        [NeutralCultureAttribute(18)]
        한국어 = 0x0A,

        /// <summary>Polski</summary>
        [NeutralCultureAttribute(21)]
        Polski = 0x0B,

        /// <summary>繁體中文</summary>
        [NeutralCultureAttribute(31748)]
        繁體中文 = 0x0C,

        /// <summary>Türkçe</summary>
        [NeutralCultureAttribute(31)]
        Türkçe = 0x0D,

        /// <summary>Čeština</summary>
        [NeutralCultureAttribute(5)]
        Čeština = 0x0E,

        /// <summary>NextAvailableLanguaget-Invalid</summary>
        NextAvailable_Invalid = 0xFF,
    }

    /// <summary>
    /// Defines the connection options for TELVEVIO Standard Drives.
    /// </summary>
    [Flags]
    public enum StdDriveConnectionOptions : uint
    {
        /// <summary>
        /// Flags enum, so further options must use their own bits.
        /// </summary>
        Piecemeal = 0x00000001,
    }

    /// <summary>
    /// Defines the DPI id type.
    /// </summary>
    [Flags]
    public enum DpiIdType : uint
    {
        /// <summary>
        /// Dual is Real and Virtual combined; test for it with HasFlag or a mask, not equality with
        /// Real or Virtual alone.
        /// </summary>
        Unspecified = 0,

        Real = 1,

        Virtual = 2,

        /// <summary>
        /// Equals 3, the OR of the two single-bit flags above.
        /// </summary>
        Dual = (Real + Virtual),
    }
}

using System;
using System.Collections.Generic;
using System.Globalization;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.Connections.Properties;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.StdDrive.Connections.DriveTools
{
    /// <summary>
    /// Device Definition block data
    /// </summary>
    public class SDeviceDefinition
    {
        /// <summary>
        /// String from the drive that has all the table data
        /// </summary>
        public string strDeviceDefinition;
        /// <summary>
        /// structure version of this data
        /// </summary>
        public ushort usStructureVersion;
        /// <summary>
        /// what object class is supported DPI, MDI, or DSI
        /// </summary>
        public ObjectClasses usObjectClassSupport;
        /// <summary>
        /// family code of the device
        /// </summary>
        public ushort usDeviceFamilyCode;
        /// <summary>
        /// longauge the device is set to (efault on shipping)
        /// </summary>
        public ushort usLanguageSelected;
        /// <summary>
        /// config code of the device
        /// </summary>
        public ushort usDeviceConfigCode;
        /// <summary>
        /// which brand code is reported.
        /// </summary>
        public DraroVioBrandCode usBrandCode;
        /// <summary>
        /// customization code reported
        /// </summary>
        public ushort usCustomizationCode;
        /// <summary>
        /// customization revision reported
        /// </summary>
        public ushort usCustomizationRevision;
        /// <summary>
        /// character set reported
        /// </summary>
        public ushort usDeviceCharacterSet;
        /// <summary>
        /// product series number
        /// </summary>
        public ushort usProductSeries;
        /// <summary>
        /// product firmware revsision
        /// </summary>
        public ushort usProductFWRevision;
        /// <summary>
        /// port A type, -dpi, -scanport, -serial95, or not installed
        /// </summary>
        public char[] cPortAType;
        /// <summary>
        /// port B type, -dpi, -scanport, -serial95, or not installed
        /// </summary>
        public char[] cPortBType;
        /// <summary>
        /// number of instances taht are supported
        /// </summary>
        public ushort usSupportedInstances;
        /// <summary>
        /// power instance revision
        /// </summary>
        public List<ushort> usInstanceRevision;
        /// <summary>
        ///  power instance series
        /// </summary>
        public List<ushort> usInstanceSeries;
        /// <summary>
        /// power instancce pointer in flash
        /// </summary>
        public List<ushort> usFlashInstancePointer;
        /// <summary>
        /// active rating code data ( h7.0 power role)
        /// </summary>
        public int nActiveRatingCode;
        /// <summary>
        /// active rating options (ratings only power role)
        /// </summary>
        public int nActiveRatingOptions;
        /// <summary>
        /// Has the drive been determined to be a slave device
        /// </summary>
        public bool IsSlaveDevice
        {
            get
            {
                // Family code 97 marks a slave device.
                if (this.usDeviceFamilyCode == 97)
                {
                    return true;
                }

                return false;
            }
        }
        /// <summary>
        /// Has the drive been determined to be a HIM
        /// </summary>
        public bool IsHIM
        {
            get
            {
                // Family code 255 marks a HIM.
                if (this.usDeviceFamilyCode == 255)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Has the drive been determined to be a communication module
        /// </summary>
        public bool IsCommModule
        {
            get
            {
                // Family code 0 marks a communication module; the constructor may still reclassify
                // some of these as DSI by config code.
                if (this.usDeviceFamilyCode == 0)
                {
                    return true;
                }

                return false;
            }
        }
        /// <summary>
        /// Has the drive been determined to be a rhina option
        /// </summary>
        public bool IsRhinoOption
        {
            get
            {
                if (this.usDeviceFamilyCode == 160)
                {
                    return true;
                }

                return false;
            }
        }
        /// <summary>
        /// object class enum
        /// </summary>
        public enum ObjectClasses
        {
            IllegalFormat = -1,
            DPI = 0,
            ScanPort = 1,
            Serial95 = 2,
            Stromberg = 3,
            BothDpiScanport = 4,
            DSI = 5,
            MDI = 6,
            Unknown = 100,
        };

        /// <summary>
        /// construtor
        /// </summary>
        /// <param name="strDeviceDef"></param>
        public SDeviceDefinition(string strDeviceDef)
        {
            this.usInstanceRevision = new List<ushort>();
            this.usInstanceSeries = new List<ushort>();
            this.usFlashInstancePointer = new List<ushort>();

            this.strDeviceDefinition = strDeviceDef;
            // The block is a hex string of 4-digit words: offsets 0 through 40 step by 4 for
            // eleven fixed fields. A string shorter than 52 characters throws.
            this.usStructureVersion = ushort.Parse(strDeviceDef.Substring(0, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            this.usObjectClassSupport = (ObjectClasses)(ushort.Parse(strDeviceDef.Substring(4, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
            this.usDeviceFamilyCode = ushort.Parse(strDeviceDef.Substring(8, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            this.usLanguageSelected = ushort.Parse(strDeviceDef.Substring(12, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            this.usDeviceConfigCode = ushort.Parse(strDeviceDef.Substring(16, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            this.usBrandCode = (DraroVioBrandCode)ushort.Parse(strDeviceDef.Substring(20, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            this.usCustomizationCode = ushort.Parse(strDeviceDef.Substring(24, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            this.usCustomizationRevision = ushort.Parse(strDeviceDef.Substring(28, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            this.usDeviceCharacterSet = ushort.Parse(strDeviceDef.Substring(32, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            this.usProductSeries = ushort.Parse(strDeviceDef.Substring(36, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            this.usProductFWRevision = ushort.Parse(strDeviceDef.Substring(40, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            // Port types are two raw characters each at offsets 44 and 46, padded with a trailing
            // NUL to three characters.
            this.cPortAType = new char[3];
            this.cPortAType[0] = strDeviceDef[44];
            this.cPortAType[1] = strDeviceDef[45];
            this.cPortAType[2] = '\0';
            this.cPortBType = new char[3];
            this.cPortBType[0] = strDeviceDef[46];
            this.cPortBType[1] = strDeviceDef[47];
            this.cPortBType[2] = '\0';
            this.usSupportedInstances = ushort.Parse(strDeviceDef.Substring(48, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            // Per-instance arrays start at character 52, each entry 4 hex digits; for example, 3
            // instances take characters 52 to 63 for revisions.
            int currentIndex = 52;

            for (int nIndex = 0; nIndex < usSupportedInstances; nIndex++)
            {
                this.usInstanceRevision.Add(ushort.Parse(strDeviceDef.Substring(currentIndex, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
                currentIndex += 4;
            }

            // These family codes always report the Allen-Bradley brand with no customization,
            // whatever the block says.
            switch (this.usDeviceFamilyCode)
            {
                case 16:
                case 32:
                case 33:
                case 35:
                    {
                        this.usBrandCode = DraroVioBrandCode.AB;
                        this.usCustomizationCode = 0;
                        this.usCustomizationRevision = 0;
                        break;
                    }
            }

            // Object class corrections apply only to Allen-Bradley devices, after the brand
            // override above.
            if (this.usBrandCode == DraroVioBrandCode.AB)
            {
                // Families 39 and 40 are treated as DSI regardless of the reported class.
                if (this.usDeviceFamilyCode == 39 || this.usDeviceFamilyCode == 40)
                {
                    this.usObjectClassSupport = ObjectClasses.DSI;
                }

                if (this.usDeviceFamilyCode == 0)
                {
                    // A communication module with config code 0x80 to 0x82 is treated as DSI.
                    if (this.usDeviceConfigCode == 0x80 || this.usDeviceConfigCode == 0x81 || this.usDeviceConfigCode == 0x82)
                    {
                        this.usObjectClassSupport = ObjectClasses.DSI;
                    }
                }

                // A HIM reported as DSI with config code below 0x80 is forced to DPI and returns
                // at once, so its series, pointer and rating fields are never parsed.
                if ((this.usObjectClassSupport == ObjectClasses.DSI) && this.usDeviceFamilyCode == 255 && this.usDeviceConfigCode < 0x80)
                {
                    this.usObjectClassSupport = ObjectClasses.DPI;
                    return;
                }
            }

            // Only DPI blocks carry the series, flash pointer and rating fields that follow.
            if (this.usObjectClassSupport != ObjectClasses.DPI)
            {
                return;
            }

            for (int nIndex = 0; nIndex < usSupportedInstances; nIndex++)
            {
                this.usInstanceSeries.Add(ushort.Parse(strDeviceDef.Substring(currentIndex, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
                currentIndex += 4;
            }

            // The flash instance pointers are skipped without being read, so
            // usFlashInstancePointer stays empty.
            currentIndex += 4 * (usSupportedInstances);

            // Version 2 blocks append two 8-digit hex words, the active rating code then its
            // options, after the pointer array.
            if (this.usStructureVersion == SFlashStructureVersion.Version2)
            {
                this.nActiveRatingCode = Int32.Parse(strDeviceDef.Substring(currentIndex, 8), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                currentIndex += 8;
                this.nActiveRatingOptions = Int32.Parse(strDeviceDef.Substring(currentIndex, 8), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Gets the module id.
        /// </summary>
        /// <returns></returns>
        public Response<DraroVioId> getID()
        {
            if (this.usObjectClassSupport == ObjectClasses.DSI)
            {
                // Firmware revision packs major in the low byte and minor in the high byte; 0x0305
                // gives version 5.3.
                return new Response<DraroVioId>(
                    new DsiId(
                        new Version(usProductFWRevision & 0xFF, (usProductFWRevision & 0xff00) >> 8),
                        usBrandCode,
                        (byte)usDeviceFamilyCode,
                        (byte)usDeviceConfigCode),
                    DateTime.UtcNow);
            }
            else if (this.usObjectClassSupport == ObjectClasses.DPI)
            {
                return new Response<DraroVioId>(
                    new DpiId(
                        new Version(usProductFWRevision & 0xff, (usProductFWRevision & 0xff00) >> 8),
                        usBrandCode,
                        (byte)usDeviceFamilyCode,
                        (byte)usDeviceConfigCode,
                        usCustomizationCode,
                        new Version(usCustomizationRevision & 0xff, (usCustomizationRevision & 0xff00) >> 8)),
                    DateTime.UtcNow);
            }
            else if (this.usObjectClassSupport == ObjectClasses.ScanPort)
            {
                return new Response<DraroVioId>(
                    new Result("SCANport isn't supported", Resources.UnkDevice + " (SCANport)"));
            }
            else if (this.usObjectClassSupport == ObjectClasses.Serial95)
            {
                return new Response<DraroVioId>(
                    new Result("Serial95 isn't supported", Resources.UnkDevice + " (SCANport - Serial95)"));
            }
            else
            {
                // Every class other than DSI, DPI, ScanPort and Serial95, including
                // BothDpiScanport and Stromberg, yields the unknown-device result.
                return new Response<DraroVioId>(
                    new Result("unknown object class", Resources.UnkDevice));
            }
        }
    }
}

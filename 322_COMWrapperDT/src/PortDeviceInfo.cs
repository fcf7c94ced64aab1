/*
 * Wraps one device schema instance of a COM drive schema manager and reads the device's identity
 * codes, texts, port layout, parameter table sizes and capability flags through numbered
 * attributes, flags, statistics and generic data. Each constructor stores the schema, display
 * schema and port numbers and then runs Initialize. Initialize picks the manager version from the
 * file version of the registered type library, calls GetDeviceType to set the shared real and
 * virtual flags, and then derives the virtual-diagnostic and peripheral flags. Those shared flags
 * steer later calls such as GetLastParameterNumber, GetAdcData and GetDeviceInfo. Most getters
 * catch any exception, log it to the console and return -1, with 0 for success; the schema
 * creation, definition, dual-virtual bit and copy methods let exceptions reach the caller. Dispose
 * releases the COM manager, after which calls through it fail.
 */
using System;
using System.Collections.Generic;
using Interop.RADrvDBMgr;
using Microsoft.Win32;
using System.Diagnostics;
using System.Runtime.InteropServices;
using COMWrapperDT.My.Resources;
using ZenmeTro;
using DALMELIO.DrvAPI.Protocols.LanviNix;

namespace COMWrapperDT
{
    /// <summary>
    /// Every read goes through the single m_IRADrvSchemaManObj created in Initialize. If that field
    /// is null, after a failed Initialize or after Dispose, the getters with a catch block log the
    /// resulting exception and return -1, and the methods without one throw to the caller.
    /// </summary>
    public class PortDeviceInfo
    {

        // Private constants ---------------------------------------------------------------
        private const int _CREATE_SCHEMA_BY_DEVICE_DEFINITION = 1;

        // Protected members ---------------------------------------------------------------
        protected int m_nSchemaInstanceNumber = 0;
        /// <summary>
        /// Schema instance used for the text attributes: family, configuration and rating text in
        /// GetDeviceInfo, and the texts in GetProductFamilyText and GetProductConfigurationText.
        /// The numeric codes, and the revision and status texts, come from m_nSchemaInstanceNumber
        /// instead. The two-argument constructor makes both instances the same.
        /// </summary>
        protected int m_nDisplaySchemaInstanceNumber = 0;
        /// <summary>
        /// Port index of this device. Port 0 makes GetDeviceType treat the device as real-only
        /// without reading attribute 506. For a device that is not a peripheral, port 0 is also the
        /// only case in which GetDeviceInfo and GetDeviceType read the current node connection
        /// port.
        /// </summary>
        protected int m_nPortNumber;
        /// <summary>
        /// Shared COM manager used by every attribute, flag, statistic and generic data call in
        /// this class. It becomes null when Initialize catches an error or when Dispose runs.
        /// </summary>
        protected IRADriveSchemaManager m_IRADrvSchemaManObj = null;

        // Private members -----------------------------------------------------------------
        private bool m_bHasReal = false;
        /// <summary>
        /// Set true only by GetDeviceType from bit 1 of attribute 506. It is set false there for
        /// port 0 or when SkipVirtual holds, and it feeds HasVirtual, UseVirtual and the
        /// virtual-diagnostic decision in Initialize.
        /// </summary>
        private bool m_bHasVirt = false;
        /// <summary>
        /// Decides which diagnostic ParameterType maps to statistic 21 in UseDiagnostic. Initialize
        /// sets it true for a virtual-only device, and for a device with both kinds only when
        /// device flag 1014 is nonzero; otherwise it stays false.
        /// </summary>
        private bool m_bUseVirtDiag = false;
        /// <summary>
        /// Set in Initialize when the family code is 0 or 0xFF, or when device flag 28 is nonzero.
        /// When it is true, GetDeviceInfo and GetDeviceType skip the node connection port read.
        /// </summary>
        private bool m_bIsPeripheral = false;
        /// <summary>
        /// Keeps its PowerFlex default unless Initialize finds the type library file at major
        /// version 5 or higher. SkipVirtual compares this value against PowerFlexVirtual using the
        /// enum's declared order.
        /// </summary>
        private DBManagerVersion m_DBMgrVersion = DBManagerVersion.PowerFlex;


        // Public constructors -------------------------------------------------------------

        public PortDeviceInfo(int nPortNumber, int nSchemaInstanceNumber)
        {
            // The display instance equals the data instance here, so text attributes are read from
            // the same schema that supplies the numeric codes.
            m_nSchemaInstanceNumber = nSchemaInstanceNumber;
            m_nDisplaySchemaInstanceNumber = nSchemaInstanceNumber;
            m_nPortNumber = nPortNumber;
            // Initialize must run after the fields are assigned, because it reads the schema
            // instance and port number to classify the device.
            Initialize();
        }

        /// <summary>
        /// This overload lets the text attributes come from a different schema instance,
        /// nDisplaySchemaInstanceNumber, than the numeric codes.
        /// </summary>
        public PortDeviceInfo(int nPortNumber, int nSchemaInstanceNumber, int nDisplaySchemaInstanceNumber)
        {
            m_nSchemaInstanceNumber = nSchemaInstanceNumber;
            m_nDisplaySchemaInstanceNumber = nDisplaySchemaInstanceNumber;
            m_nPortNumber = nPortNumber;
            // Runs last for the same reason as in the other constructor: Initialize depends on the
            // instance and port fields just stored.
            Initialize();
        }

        // Private methods -----------------------------------------------------------------

        private void Initialize()
        {
            // Any failure in this block lands in the catch and leaves the manager null, and the
            // constructor still completes. Such failures include a missing registry key, an
            // unreadable file path, a failed COM creation, or the explicit throw for an
            // unclassifiable device. The object then exists but cannot read anything.
            try
            {
                // The concrete COM class is created once here and kept for the object's lifetime,
                // and every later attribute call reuses it. GetPortReferenceValue is the only
                // method that creates a separate COM object.
                IRADriveSchemaManager temp = new RADriveSchemaManager();
                m_IRADrvSchemaManObj = temp;

                // Have to extract the path to the dll from the Registry
                RegistryKey pRKey = Registry.ClassesRoot.OpenSubKey(
                    // The GUID refers to the DB Manager's TypeLib value
                    @"TypeLib\{60BA0950-B8AF-11D3-9495-0060B0F8E92E}\1.0\0\win32");
                // The key's default value holds the path of the manager's library file. If the key
                // does not exist, pRKey is null and dereferencing it throws into the catch below.
                string strLoc = pRKey.GetValue("") as string;
                FileVersionInfo pFileVersion = FileVersionInfo.GetVersionInfo(strLoc);
                // A file major version of 5 or more selects Rhino and anything lower selects
                // PowerFlex. For example, version 5.2 gives Rhino and 4.9 gives PowerFlex.
                // SkipVirtual depends only on this choice.
                if (pFileVersion.FileMajorPart >= 5)
                {
                    m_DBMgrVersion = DBManagerVersion.Rhino;
                }
                else
                {
                    m_DBMgrVersion = DBManagerVersion.PowerFlex;
                }

                // nDummyCode first receives the node connection port from GetDeviceType, and is
                // then reused as the output of the flag 1014 read.
                int nDummyCode;
                bool bHasRealPort, bHasVirtualPort;
                // GetDeviceType sets m_bHasReal and m_bHasVirt as a side effect, so the second
                // test reads those fields rather than its out values. A nonzero return, or a
                // device reporting neither kind, throws, and the catch turns that into a null
                // manager. GetDeviceType runs before the peripheral status below is computed, so
                // its IsPeripheral test sees the field's initial false.
                if (GetDeviceType(out nDummyCode, out bHasRealPort, out bHasVirtualPort) != 0 || 
                        (!m_bHasReal && !m_bHasVirt))
                {
                    throw new Exception();
                }
                // Worked cases: a real-only device leaves m_bUseVirtDiag false; a virtual-only
                // device sets it true; a device with both sets it true only if flag 1014 reads
                // nonzero.
                if (m_bHasVirt)
                {
                    if (m_bHasReal)
                    {
                        // With both kinds present, device flag 1014 decides whether diagnostics
                        // are taken from the virtual side, which UseDiagnostic later applies.
                        m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber,
                            1014, out nDummyCode);
                        if (nDummyCode != 0)
                        {
                            m_bUseVirtDiag = true;
                        }
                    }
                    else
                    {
                        m_bUseVirtDiag = true;
                    }
                }

                // determine peripheral status
                m_bIsPeripheral = false;
                // true if device has no valid product family code or if it
                //         reports itself as a peripheral
                int nFamilyCode;
                // Family code attribute 1 is read here independently of GetDeviceInfo, because the
                // peripheral decision is needed before any public getter runs.
                m_IRADrvSchemaManObj.GetDeviceAttribute(m_nSchemaInstanceNumber,
                    1, out nFamilyCode);
                // A family code of 0 or 0xFF is not a valid family, so the device counts as a
                // peripheral without reading the flag. Only a valid code falls through to flag 28.
                if (nFamilyCode == 0 || nFamilyCode == 0xFF)
                {
                    m_bIsPeripheral = true;
                }
                else
                {
                    // Flag 28 is the same identifier that GetDeviceSupportBits maps to
                    // DeviceIsPeripheral.
                    int nDeviceIsPeripheralFlag = 28;
                    int nDummy;
                    m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber,
                        nDeviceIsPeripheralFlag, out nDummy);
                    if (nDummy != 0)
                    {
                        m_bIsPeripheral = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // The failure is only logged here. The null manager is what makes later getters
                // return -1 instead of this constructor throwing.
                Console.WriteLine("Unexpected COM exception: " + ex.Message);
                m_IRADrvSchemaManObj = null;
            }
        }

        // Public methods ------------------------------------------------------------------

        public int GetDeviceInfo(out int nVendorCode, out int nFamilyCode,
           out int nConfigurationCode, out int nCurrentNodeConnectionPort,
           out string strFamilyText, out string strConfigurationText)
        {
            // some default values - can't hurt
            nConfigurationCode = nFamilyCode = nVendorCode = 0;
            // The text outputs start null and stay null whenever the method returns before reading
            // them, including the early success return after a failed node connection port read.
            strFamilyText = strConfigurationText = null;
            // -1 marks that the node connection port was not read. This is the case for
            // peripherals and for ports other than 0.
            nCurrentNodeConnectionPort = -1;

            // The three code reads are mandatory: if any one throws, the method returns -1 at
            // once, and the codes not yet reached stay 0.
            try
            {
                // Get the Product Family Code
                // (0x00 and 255/0xFF indicate a non DPI device)
                m_IRADrvSchemaManObj.GetDeviceAttribute(m_nSchemaInstanceNumber, 1, out nFamilyCode);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Unexpected COM exception: " + ex.Message);
                return -1;
            }

            // The configuration code is read only after the family code has succeeded; the order
            // of these mandatory reads is family, configuration, vendor.
            try
            {
                // Get the Product Configuration Code
                m_IRADrvSchemaManObj.GetDeviceAttribute(m_nSchemaInstanceNumber, 3, out nConfigurationCode);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Unexpected COM exception: " + ex.Message);
                return -1;
            }

            // Attribute 4 is also what GetBrandCode returns, so the vendor code and brand code are
            // the same value.
            try
            {
                // Get the Vendor ID Code
                m_IRADrvSchemaManObj.GetDeviceAttribute(m_nSchemaInstanceNumber, 4, out nVendorCode);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Unexpected COM exception: " + ex.Message);
                return -1;
            }

            // The absence of this attribute is not an error if the family code is valid
            try
            {
                // Only a non-peripheral device on port 0 reads attribute 202. If that read throws,
                // a positive family code ends the method with 0 and null texts, while a family
                // code of 0 or below carries on to the text reads.
                if (!IsPeripheral && m_nPortNumber == 0)
                {
                    //  Current Node_Connection_Port
                    m_IRADrvSchemaManObj.GetDeviceAttribute(m_nSchemaInstanceNumber, 202, out nCurrentNodeConnectionPort);

                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Unexpected COM exception: " + ex.Message);
                // Example: with family code 5 the method returns 0 with both texts null; with
                // family code 0 it goes on and tries to read both texts.
                if (nFamilyCode > 0)
                {
                    // At least we have enough valid info to activate
                    return 0;
                }
            }

            // Text reads use the display instance. A failure still returns 0, because only the
            // numeric codes decide whether the result is usable.
            try
            {
                // Product Family Text
                m_IRADrvSchemaManObj.GetDeviceTextAttribute(m_nDisplaySchemaInstanceNumber,
                   3, out strFamilyText);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Unexpected COM exception: " + ex.Message);
                // Activate is only a problem if the family and config codes are invalid
                return 0;
            }

            // If this read fails, the method returns 0 with strFamilyText already filled and
            // strConfigurationText left as it was.
            try
            {
                // Product Configuration Text
                m_IRADrvSchemaManObj.GetDeviceTextAttribute(m_nDisplaySchemaInstanceNumber,
                   4, out strConfigurationText);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Unexpected COM exception: " + ex.Message);
                // Activate is only a problem if the family and config codes are invalid
                return 0;
            }

            // everything went OK if we get here
            return 0;
        }

        /// <summary>
        /// Gets device info beyond what the initial connection packet provides
        /// </summary>
        /// <param name="nVendorCode"></param>
        /// <param name="nFamilyCode"></param>
        /// <param name="nConfigurationCode"></param>
        /// <param name="nCurrentNodeConnectionPort"></param>
        /// <param name="strFamilyText"></param>
        /// <param name="strConfigurationText"></param>
        /// <param name="nRatingCode"></param>
        /// <param name="strRatingText"></param>
        /// <returns></returns>
        public int GetDeviceInfo(out int nVendorCode, out int nFamilyCode,
           out int nConfigurationCode, out int nCurrentNodeConnectionPort,
           out string strFamilyText, out string strConfigurationText,
           out int nRatingCode, out string strRatingText)
        {
            nRatingCode = 0;
            strRatingText = "";
            // Delegates to the six-output overload first. Any nonzero result is passed straight
            // through, with nRatingCode at 0 and strRatingText empty.
            int nResult = GetDeviceInfo(out nVendorCode, out nFamilyCode, out nConfigurationCode,
                out nCurrentNodeConnectionPort, out strFamilyText, out strConfigurationText);
            if (0 != nResult)
            {
                return nResult;
            }
            // When SkipVirtual holds, the rating stays 0 and the text stays empty, and the call
            // still reports success.
            if (SkipVirtual)
            {
                // rating info is not read from this DB Manager version
                return 0;
            }

            try
            {
                // Each output is copied from its temporary only after its read returns. A throw on
                // the text read therefore leaves nRatingCode already set and strRatingText still
                // empty.
                int nTempRating;
                string strTempText;
                // Get the rating code from device
              int nDeviceInformationAttributeIdentifier = 507;
              // The rating code (attribute 507) comes from the data instance, while the rating
              // text (text attribute 31) comes from the display instance.
              m_IRADrvSchemaManObj.GetDeviceAttribute(m_nSchemaInstanceNumber,
                 nDeviceInformationAttributeIdentifier, out nTempRating);
              nRatingCode = nTempRating;
              // Get the rating text
              nDeviceInformationAttributeIdentifier = 31;
              m_IRADrvSchemaManObj.GetDeviceTextAttribute(m_nDisplaySchemaInstanceNumber,
                 nDeviceInformationAttributeIdentifier, out strTempText);
              strRatingText = strTempText;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Unexpected COM exception: " + ex.Message);
                // Unlike the text reads in the base overload, a failure in either rating read is
                // reported as -1.
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// retrieve the exact number and type of DPI ports supported by device
        /// </summary>
        /// <param name="nCurrentNodeConnectionPort"></param>
        /// <param name="bHasRealPort"></param>
        /// <param name="bHasVirtualPort"></param>
        /// <returns></returns>
        public int GetDeviceType(out int nCurrentNodeConnectionPort,
           out bool bHasRealPort, out bool bHasVirtualPort)
        {
            // common initialization
            nCurrentNodeConnectionPort = -1;
            bHasRealPort = false;
            // The outputs start as "no port read, neither kind", so a caller that ignores the -1
            // return sees a device with no ports.
            bHasVirtualPort = false;

            try
            {
                // Same rule as in GetDeviceInfo: the node connection port is read only for a
                // non-peripheral device on port 0.
                if (!IsPeripheral && m_nPortNumber == 0)
                {
                    //  Current Node_Connection_Port
                    m_IRADrvSchemaManObj.GetDeviceAttribute(m_nSchemaInstanceNumber, 202, out nCurrentNodeConnectionPort);

                }
                // Port 0, or a manager version for which SkipVirtual holds, is always treated as
                // real-only, whatever attribute 506 would report, and m_bHasVirt is cleared.
                if (SkipVirtual || m_nPortNumber == 0)
                {
                    // treated as a real port only
                    bHasRealPort = true;
                    m_bHasReal = true;
                    m_bHasVirt = false;
                }
                else
                {
                    // bit 0 flags real objects, bit 1 flags virtual objects
                    int bitmap = 1;
                    // Bit 0 sets the real flags and bit 1 the virtual flags. Examples: 1 gives
                    // real only, 2 gives virtual only, 3 gives both, and 0 gives neither, which
                    // makes Initialize throw. In this branch the fields are only ever set true.
                    m_IRADrvSchemaManObj.GetDeviceAttribute(m_nSchemaInstanceNumber,
                        506, out bitmap);
                    if ((bitmap & 1) == 1)
                    {
                        bHasRealPort = true;
                        m_bHasReal = true;
                    }
                    if ((bitmap & 2) == 2)
                    {
                        bHasVirtualPort = true;
                        m_bHasVirt = true;
                    }
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("Unexpected COM exception: " + ex.Message);
                // On failure the outputs keep the defaults set above, and the shared fields keep
                // whatever they held before the throw.
                return -1;
            }

            // all OK
            return 0;
        }

        /// <summary>
        /// Reads attribute 4, the same attribute GetDeviceInfo returns as the vendor code.
        /// nBrandCode starts at -1, and a throw returns -1.
        /// </summary>
        public virtual int GetBrandCode(out int nBrandCode)
        {
            nBrandCode = -1;
            try
            {
                m_IRADrvSchemaManObj.GetDeviceAttribute(m_nSchemaInstanceNumber,
                    4, out nBrandCode);
            }
            catch (Exception ex)
            {
                Console.WriteLine("GetBrandCode Unexpected COM exception: " + ex.Message);
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Retrieve Product Code
        /// </summary>
        /// <param name="nFamilyCode"></param>
        /// <returns></returns>
        public virtual int GetFamilyCode(out int nFamilyCode)
        {
            // -1 is the starting value of the output. The family code (attribute 1) is read from
            // the data instance, as in Initialize and GetDeviceInfo.
            nFamilyCode = -1;

            try
            {
                m_IRADrvSchemaManObj.GetDeviceAttribute(m_nSchemaInstanceNumber,
                    1, out nFamilyCode);
            }
            catch (Exception ex)
            {
                Console.WriteLine("GetFamilyCode Unexpected COM exception: " + ex.Message);
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Configuration code from attribute 3, the same attribute GetDeviceInfo reads. The output
        /// starts at -1, and a failed read returns -1.
        /// </summary>
        public virtual int GetConfigCode(out int nConfigCode)
        {
            nConfigCode = -1;

            try
            {
                m_IRADrvSchemaManObj.GetDeviceAttribute(m_nSchemaInstanceNumber,
                    3, out nConfigCode);
            }
            catch (Exception ex)
            {
                Console.WriteLine("GetConfigCode Unexpected COM exception: " + ex.Message);
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Custom code from attribute 5 of the data instance. Returns 0 on success and -1 after
        /// logging any exception.
        /// </summary>
        public virtual int GetCustomCode(out int nCustomCode)
        {
            nCustomCode = -1;

            try
            {
                m_IRADrvSchemaManObj.GetDeviceAttribute(m_nSchemaInstanceNumber,
                    5, out nCustomCode);
            }
            catch (Exception ex)
            {
                Console.WriteLine("GetCustomCode Unexpected COM exception: " + ex.Message);
                return -1;
            }

            return 0;
        }


        /// <summary>
        /// Custom revision from attribute 6 of the data instance. The output starts at -1, and a
        /// failure returns -1.
        /// </summary>
        public virtual int GetCustomRev(out int nCustomRev)
        {
            nCustomRev = -1;

            try
            {
                m_IRADrvSchemaManObj.GetDeviceAttribute(m_nSchemaInstanceNumber,
                    6, out nCustomRev);
            }
            catch (Exception ex)
            {
                Console.WriteLine("GetCustomRev Unexpected COM exception: " + ex.Message);
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Product series from attribute 9 of the data instance. It follows the same default and
        /// return pattern as the other single-attribute getters.
        /// </summary>
        public virtual int GetProductSeries(out int nSeries)
        {
            nSeries = -1;

            try
            {
                m_IRADrvSchemaManObj.GetDeviceAttribute(m_nSchemaInstanceNumber,
                    9, out nSeries);
            }
            catch (Exception ex)
            {
                Console.WriteLine("GetProductSeries Unexpected COM exception: " + ex.Message);
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Three reads run in sequence: major revision (attribute 11), minor revision (attribute
        /// 12), and revision text (text attribute 6). The text is taken from the data instance, not
        /// the display instance. The first failure returns -1, leaving the outputs not yet reached
        /// at 0 or null.
        /// </summary>
        public virtual int GetProductRev(out int nMajorRev, out int nMinorRev, out string strProductRev)
        {
            nMajorRev = 0;
            nMinorRev = 0;
            strProductRev = null;

            try
            {
                m_IRADrvSchemaManObj.GetDeviceAttribute(m_nSchemaInstanceNumber,
                    11, out nMajorRev);
            }
            catch (Exception ex)
            {
                Console.WriteLine("GetProductRev 1 Unexpected COM exception: " + ex.Message);
                return -1;
            }

            try
            {
                m_IRADrvSchemaManObj.GetDeviceAttribute(m_nSchemaInstanceNumber,
                    12, out nMinorRev);
            }
            catch (Exception ex)
            {
                Console.WriteLine("GetProductRev 2 Unexpected COM exception: " + ex.Message);
                return -1;
            }

            try
            {
                m_IRADrvSchemaManObj.GetDeviceTextAttribute(m_nSchemaInstanceNumber,
                    6, out strProductRev);
            }
            catch (Exception ex)
            {
                Console.WriteLine("GetProductRev 2 Unexpected COM exception: " + ex.Message);
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Reads the same text attribute 3 from the display instance as GetDeviceInfo does, but a
        /// failure here returns -1 instead of 0.
        /// </summary>
        public virtual int GetProductFamilyText(out string strFamilyText)
        {
            strFamilyText = null;

            try
            {
                m_IRADrvSchemaManObj.GetDeviceTextAttribute(m_nDisplaySchemaInstanceNumber,
                    3, out strFamilyText);
            }
            catch (Exception ex)
            {
                Console.WriteLine("GetProductFamilyText Unexpected COM exception: " + ex.Message);
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Reads the same text attribute 4 from the display instance as GetDeviceInfo, with a
        /// failure reported as -1.
        /// </summary>
        public virtual int GetProductConfigurationText(out string strConfigurationText)
        {
            strConfigurationText = null;

            try
            {
                m_IRADrvSchemaManObj.GetDeviceTextAttribute(m_nDisplaySchemaInstanceNumber,
                    4, out strConfigurationText);
            }
            catch (Exception ex)
            {
                Console.WriteLine("GetProductConfigurationText Unexpected COM exception: " + ex.Message);
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Reads status text attribute 16 from the data instance. If that read throws, flag 2026
        /// decides: nonzero means the device has no status text, so the resource string no_status
        /// is returned with 0, and zero logs and returns -1. If the flag read throws as well, an
        /// ApplicationException reaches the caller instead of a return code.
        /// </summary>
        public virtual int GetProductStatusText(out string strStatusText)
        {
            strStatusText = null;
            int nNoStatusText = 0;
            try
            {
                m_IRADrvSchemaManObj.GetDeviceTextAttribute(m_nSchemaInstanceNumber,
                    16, out strStatusText);
            }
            catch (Exception ex)
            {
                // This fallback runs only inside the catch, so flag 2026 is read only when the
                // status text read has already failed.
                try
                {
                    // need to check device attribute and then let user know
                    m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber,
                        2026, out nNoStatusText);
                }
                catch (Exception ex1)
                {
                    // the called method's exception handler throws a string containing
                    // the error message
                    throw new ApplicationException(
                        COMWrapperDTResource.no_status_text + Environment.NewLine +
                        ex1.Message);
                }

                // Example: a text read that throws followed by flag 2026 reading 1 gives
                // strStatusText = no_status and a return of 0.
                if (nNoStatusText != 0)
                {
                    strStatusText = COMWrapperDTResource.no_status;
                    return 0;
                }
                else
                {
                    Console.WriteLine("GetProductStatusText Unexpected COM exception: " + ex.Message);
                    return -1;
                }
            }

            return 0;
        }

        /// <summary>
        /// Product protocol from attribute 19. Unlike most getters, its default is 0 rather than
        /// -1.
        /// </summary>
        public virtual int GetProductProtocol(out int nProductProtocol)
        {
            nProductProtocol = 0;

            try
            {
                m_IRADrvSchemaManObj.GetDeviceAttribute(m_nSchemaInstanceNumber,
                    19, out nProductProtocol);
            }
            catch (Exception ex)
            {
                Console.WriteLine("GetProductStatusText Unexpected COM exception: " + ex.Message);
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// The status word comes from attribute 100 and the feedback from attribute 102.
        /// nStatusWord defaults to -1 but nFeedBack to 0. A failure on the second read returns -1
        /// after the status word is already filled.
        /// </summary>
        public virtual int GetPortStatusAndFeedback(out int nStatusWord, out int nFeedBack)
        {
            nStatusWord = -1;
            nFeedBack = 0;

            try
            {
                m_IRADrvSchemaManObj.GetDeviceAttribute(m_nSchemaInstanceNumber,
                    100, out nStatusWord);
            }
            catch (Exception ex)
            {
                Console.WriteLine("GetProductRev 1 Unexpected COM exception: " + ex.Message);
                return -1;
            }

            try
            {
                m_IRADrvSchemaManObj.GetDeviceAttribute(m_nSchemaInstanceNumber,
                    102, out nFeedBack);
            }
            catch (Exception ex)
            {
                Console.WriteLine("GetProductRev 1 Unexpected COM exception: " + ex.Message);
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Uses a separate control-bar COM object, created on each call, instead of the schema
        /// manager. A creation failure is raised as NotSupportedException with the resource message
        /// appended. A failure of the read itself returns -1.
        /// </summary>
        public virtual int GetPortReferenceValue(out int nPortReferenceValue)
        {
            nPortReferenceValue = 0;
            int uDummy = 0;
            int nCmdWordAndReferenceValue = 0;
            IRADriveControlBarInfo objRADrvCBInfo = null;

            // get a reference for the object that has the method in question
            try
            {
                // Creation sits in its own try so that a missing COM class can be told apart from
                // a failed read, each with its own outcome.
                RADriveControlBarInfo temp = new RADriveControlBarInfo();
                objRADrvCBInfo = temp;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Unexpected COM exception: " + ex.Message);
                objRADrvCBInfo = null;
                // the called method's exception handler throws a string containing
                // the error message
                throw new NotSupportedException(
                    COMWrapperDTResource.unex_COM_exception + ex.Message);
            }

            try
            {
                // Of the three outputs, only the second, the reference value, reaches the caller;
                // the first and third are discarded.
                objRADrvCBInfo.GetLastCmdAndReferenceValue(m_nSchemaInstanceNumber, out uDummy, out nPortReferenceValue, out nCmdWordAndReferenceValue);
            }
            catch (Exception ex)
            {
                Console.WriteLine("GetPortReferenceValue 1 Unexpected COM exception: " + ex.Message);
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Any nonzero value of device flag 2028 reports multi-drive mode. A failure returns -1
        /// with bIsMultiDriveMode left false.
        /// </summary>
        public virtual int GetMultiDriveModeState(out bool bIsMultiDriveMode)
        {
            bIsMultiDriveMode = false;
            int nDummy = 0;

            try
            {
                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber, 2028, out nDummy);
                if (nDummy != 0)
                {
                    bIsMultiDriveMode = true;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("GetMultiDriveModeState 1 Unexpected COM exception: " + ex.Message);
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Reads attribute 202 unconditionally, unlike GetDeviceInfo and GetDeviceType, which read
        /// it only for a non-peripheral device on port 0.
        /// </summary>
        public virtual int GetConnectedPort(out int nConnectedPort)
        {
            nConnectedPort = -1;

            try
            {
                m_IRADrvSchemaManObj.GetDeviceAttribute(m_nSchemaInstanceNumber, 202, out nConnectedPort);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Unexpected COM exception: " + ex.Message);
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Returns data table statistic 2, the one the typed overload uses for the real table,
        /// without any real, virtual or diagnostic routing.
        /// </summary>
        public virtual int GetLastParameterNumber(out int nStatisticValue)
        {
            nStatisticValue = -1;

            try
            {
                m_IRADrvSchemaManObj.GetDataTableStatistics(m_nSchemaInstanceNumber,
                    2, out nStatisticValue);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Unexpected COM exception: " + ex.Message);
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Gets the last parameter number in DPI returned data, not the device
        /// </summary>
        /// <param name="type"></param>
        /// <param name="lastParameter"></param>
        /// <returns></returns>
        public virtual int GetLastParameterNumber(ParameterType type, out ParameterID lastParameter)
        {
            // Pre-set with parameter 0, so the early returns that report 0 still hand back a
            // ParameterID carrying this port and type.
            lastParameter = new ParameterID(m_nPortNumber, 0, type);
            int parameterNumber = -1;

            try
            {
              // The checks run in order: diagnostic, then virtual, then real. Examples: on a
              // device with both kinds, VirtualParameter goes to statistic 13; on a virtual-only
              // device, VirtualParameter fails UseVirtual, passes UseReal and goes to statistic 2;
              // RealDiagnostic while m_bUseVirtDiag is true matches no helper and returns -1.
              if (UseDiagnostic(type))
                {
                    m_IRADrvSchemaManObj.GetDataTableStatistics(m_nSchemaInstanceNumber,
                    21, out parameterNumber);
                }
                else if (UseVirtual(type))
                {
                    // When SkipVirtual holds, the virtual table is not queried and the result is
                    // parameter 0 with a return of 0.
                    if (SkipVirtual)
                    {
                        // device doesn't have virtual port, so don't attempt to return
                        // virtual parameters
                        return 0;
                    }
                    m_IRADrvSchemaManObj.GetDataTableStatistics(m_nSchemaInstanceNumber,
                        13, out parameterNumber);
                }
                else if (UseReal(type))
                {
                    // UseReal passes a type with !HasReal only for VirtualParameter, so this early
                    // return can happen only for that type and reports parameter 0.
                    if (SkipVirtual && !HasReal)
                    {
                        // user wants peripheral info, but none exists
                        return 0;
                    }
                    m_IRADrvSchemaManObj.GetDataTableStatistics(m_nSchemaInstanceNumber,
                        2, out parameterNumber);
                }
                else
                {
                    // aak! should never get here
                    return -1;
                }

                // now fill in the return object with the port and all OK info
                lastParameter = new ParameterID(m_nPortNumber, parameterNumber, type);
            }
            catch (Exception ex)
            {
                // On an exception, lastParameter keeps the pre-set parameter 0 and the method
                // returns -1.
                Console.WriteLine("Unexpected COM exception: " + ex.Message);
                return -1;
            }

            return 0;
        }

        // these helper methods check where the parameter is located
        public bool UseDiagnostic(ParameterType type)
        {
          // RealDiagnostic uses the diagnostic table when diagnostics are not taken from the virtual
          // side. VirtualDiagnostic uses the diagnostic table when they are.
          if ((type == ParameterType.RealDiagnostic && !m_bUseVirtDiag) ||
              (type == ParameterType.VirtualDiagnostic && m_bUseVirtDiag))
          {
            // Exactly one of the two diagnostic types gets true for a given m_bUseVirtDiag. For
            // example, when it is false, RealDiagnostic is true and VirtualDiagnostic is false.
            return true;
          }

          return false;
        }

        public bool UseReal(ParameterType type)
        {
          // VirtualParameter falls back to the real table when the device has no real objects. A
          // virtual-only device therefore exposes its virtual parameters through statistic 2.
          if ( (type == ParameterType.RealParameter && m_bHasReal) ||
                (type == ParameterType.VirtualParameter && !m_bHasReal))
          {
            // Example: a virtual-only device (m_bHasReal false) returns true for VirtualParameter
            // and false for RealParameter.
            return true;
          }

          return false;
        }

        /// <summary>
        /// True only for VirtualParameter on a device with both kinds. A virtual-only device is
        /// routed by UseReal instead, so UseReal and UseVirtual never both return true for the same
        /// type.
        /// </summary>
        public bool UseVirtual(ParameterType type)
        {
          if ( type == ParameterType.VirtualParameter && m_bHasReal && m_bHasVirt)
          {
            return true;
          }

          return false;
        }

        /// <summary>
        /// Depends only on m_DBMgrVersion, which is set only in Initialize, so its value does not
        /// change during the object's lifetime.
        /// </summary>
        public bool SkipVirtual
        {
          get
          {
            return (m_DBMgrVersion < DBManagerVersion.PowerFlexVirtual);
          }
        }

        /// <summary>
        /// Device attribute flags for the extended support bits
        /// </summary>
        public enum DeviceFlag : int
        {
            /// <summary>
            /// Values 100 to 115 are passed as flag identifiers in GetDeviceExtendedSupportBits,
            /// mapped in order to G1192 bits 0 to 15. CopySchemaInfo uses SupportsDLX to test the
            /// target schema.
            /// </summary>
            SecurityAwareDevice = 100,
            SecurityEnabledDevice = 101,
            SupportsDPI_IO_ReferenceObject = 102,
            SupportsDPI_ParamObj_RAM_ParamVal = 103,
            SupportsInternationalStrings = 104,
            SupportsVirtualAccess = 105,
            HasRealObjects = 106,
            HasVirtualObjects = 107,
            SupportsDLX = 108,
            SupportsRatingTableObject = 109,
            SupportsKeyInfoClassAttribute = 110,
            SupportsSafetyObjects = 111,
            SupportsCIP_Safety = 112,
            SupportsCIP_AccessObject = 113,
            SupportsUnhiddenParameterList = 114,
            SupportsPortVerificationObject = 115,
        }

        /// <summary>
        /// Get the Virtual Device's Device Support Attributes
        /// </summary>
        /// <param name="supportBits"></param>
        /// <returns></returns>
        public virtual int GetDeviceSupportBits(out ProductOptionSupportBits supportBits)
        {
            // default return
            supportBits = new ProductOptionSupportBits();
            // Get Device Support Bits
            try
            {
                // Identifiers 0 to 31 fill the G1062 group bit for bit, and identifiers 32 to 63
                // fill the G1057 group, so an identifier equals 32 plus the G1057 bit. For
                // example, identifier 44 is G1057 bit 12, RealTimeClockSupported.
                int attributeIdentifier;

                //G1062 BIT 0
                attributeIdentifier = 0;
                int deviceHasSuppProcessDisplay;

                // Each bit is its own COM flag call, and any nonzero result counts as set. The
                // first throw jumps to the catch and returns -1, with only the fields read before
                // it filled in and the rest at their defaults.
                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber, attributeIdentifier, out deviceHasSuppProcessDisplay);

                supportBits.ProcessDisplayClassSupported = ((0 == deviceHasSuppProcessDisplay)
                                                                                   ? false
                                                                                   : true);



                //G1062 BIT 1
                attributeIdentifier = 1;
                int deviceHasSuppStartupClass;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber, attributeIdentifier, out deviceHasSuppStartupClass);

                supportBits.StartupClassSupported = ((0 == deviceHasSuppStartupClass)
                                                                                   ? false
                                                                                   : true);

                //G1062 BIT 2
                attributeIdentifier = 2;
                int deviceHasSuppMVStartupClass;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber, attributeIdentifier, out deviceHasSuppMVStartupClass);

                supportBits.MVStartupClassSupported = ((0 == deviceHasSuppMVStartupClass)
                                                                                   ? false
                                                                                   : true);

                //G1062 BIT 3
                attributeIdentifier = 3;
                int deviceInBootModeState;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber, attributeIdentifier, out deviceInBootModeState);

                supportBits.InBootMode = ((0 == deviceInBootModeState)
                                                                                   ? false
                                                                                   : true);

                //G1062 BIT 4
                attributeIdentifier = 4;
                int deviceHasSuppTendClass;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber, attributeIdentifier, out deviceHasSuppTendClass);

                supportBits.TrendClassSupported = ((0 == deviceHasSuppTendClass)
                                                                                   ? false
                                                                                   : true);

                //G1062 BIT 5
                attributeIdentifier = 5;
                int deviceHasSuppGroupClass;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber, attributeIdentifier, out deviceHasSuppGroupClass);

                supportBits.GroupClassSupported = ((0 == deviceHasSuppGroupClass)
                                                                                   ? false
                                                                                   : true);

                //G1062 BIT 6
                attributeIdentifier = 6;
                int deviceHasSuppPasswordClass;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber, attributeIdentifier, out deviceHasSuppPasswordClass);

                supportBits.PasswordClassSupported = ((0 == deviceHasSuppPasswordClass)
                                                                                   ? false
                                                                                   : true);
                //G1062 BIT 7
                attributeIdentifier = 7;
                int deviceHasSuppAlarmClass;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber, attributeIdentifier, out deviceHasSuppAlarmClass);

                supportBits.AlarmClassSupported = ((0 == deviceHasSuppAlarmClass)
                                                                                   ? false
                                                                                   : true);

                //G1062 BIT 8
                attributeIdentifier = 8;
                int deviceHasSuppBitEnumClass;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber, attributeIdentifier, out deviceHasSuppBitEnumClass);

                supportBits.BitEnumClassSupported = ((0 == deviceHasSuppBitEnumClass)
                                                                                   ? false
                                                                                   : true);

                //G1062 BIT 9
                attributeIdentifier = 9;
                int deviceHasSuppFlashClass;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber, attributeIdentifier, out deviceHasSuppFlashClass);

                supportBits.FlashClassSupported = ((0 == deviceHasSuppFlashClass)
                                                                                   ? false
                                                                                   : true);
                //G1062 BIT 10
                attributeIdentifier = 10;
                int deviceHasSuppAppSetClass;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber, attributeIdentifier, out deviceHasSuppAppSetClass);

                supportBits.ApplicationSetClassSupported = ((0 == deviceHasSuppAppSetClass)
                                                                                   ? false
                                                                                   : true);

                //G1062 BIT 11
                attributeIdentifier = 11;
                int deviceHasSuppRouterClass;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber, attributeIdentifier, out deviceHasSuppRouterClass);

                supportBits.RouterClassSupported = ((0 == deviceHasSuppRouterClass)
                                                                                   ? false
                                                                                   : true);

                //G1062 BIT 12
                attributeIdentifier = 12;
                int deviceHasSuppTimeClass;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber, attributeIdentifier, out deviceHasSuppTimeClass);

                supportBits.TimeClassSupported = ((0 == deviceHasSuppTimeClass)
                                                                                   ? false
                                                                                   : true);

                //G1062 BIT 13
                attributeIdentifier = 13;
                int deviceHasSuppSpeedClass;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber, attributeIdentifier, out deviceHasSuppSpeedClass);

                supportBits.SpeedProfileClassSupported = ((0 == deviceHasSuppSpeedClass)
                                                                                   ? false
                                                                                   : true);

                //G1062 BIT 14
                attributeIdentifier = 14;
                int deviceHasSuppSelectionObject;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber, attributeIdentifier, out deviceHasSuppSelectionObject);

                supportBits.SelectionObjectClassSupported = ((0 == deviceHasSuppSelectionObject)
                                                                                   ? false
                                                                                   : true);

                //G1062 BIT 15
                attributeIdentifier = 15;
                int deviceHasSuppHelpTextClass;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber, attributeIdentifier, out deviceHasSuppHelpTextClass);

                supportBits.HelpTextClassSupported = ((0 == deviceHasSuppHelpTextClass)
                                                                                   ? false
                                                                                   : true);

                //G1062 BIT 16
                attributeIdentifier = 16;
                int deviceHasSuppMFG_DataClass;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber, attributeIdentifier, out deviceHasSuppMFG_DataClass);

                supportBits.MFG_DataClassSupported = ((0 == deviceHasSuppMFG_DataClass)
                                                                                   ? false
                                                                                   : true);

                //G1062 BIT 17
                attributeIdentifier = 17;
                int deviceHasSuppConfigurationObject;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber, attributeIdentifier, out deviceHasSuppConfigurationObject);

                supportBits.ConfigurationClassSupported = ((0 == deviceHasSuppConfigurationObject)
                                                                                   ? false
                                                                                   : true);

                //G1062 BIT 18
                attributeIdentifier = 18;
                int deviceHasSuppDiagnosticObject;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber, attributeIdentifier, out deviceHasSuppDiagnosticObject);

                supportBits.DiagnosticClassSupported = ((0 == deviceHasSuppDiagnosticObject)
                                                                                   ? false
                                                                                   : true);

                //G1062 BIT 19
                attributeIdentifier = 19;
                int deviceHasSuppEnumClass;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber, attributeIdentifier, out deviceHasSuppEnumClass);

                supportBits.EnumClassSupported = ((0 == deviceHasSuppEnumClass)
                                                                                   ? false
                                                                                   : true);

                //G1062 BIT 20
                attributeIdentifier = 20;
                int deviceHasSuppPortLinking;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber, attributeIdentifier, out deviceHasSuppPortLinking);

                supportBits.DPI_LimitsSupported = ((0 == deviceHasSuppPortLinking)
                                                                                   ? false
                                                                                   : true);

                //G1062 BIT 21
                attributeIdentifier = 21;
                int deviceHasSuppPortCount;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber, attributeIdentifier, out deviceHasSuppPortCount);

                // The local variable names in this method do not decide anything; the attribute
                // identifier alone chooses which flag fills which field.
                supportBits.DPI_LED_StatusSupported = ((0 == deviceHasSuppPortCount)
                                                                                   ? false
                                                                                   : true);
                //G1062 BIT 22
                attributeIdentifier = 22;
                int deviceHasSuppRSLogixCmds;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber, attributeIdentifier, out deviceHasSuppRSLogixCmds);

                supportBits.DPI_FunctionKeySupported = ((0 == deviceHasSuppRSLogixCmds)
                                                                                   ? false
                                                                                   : true);

                //G1062 BIT 23
                attributeIdentifier = 23;
                int deviceHasSuppFaultCfgAndCurStsAttribs;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber, attributeIdentifier, out deviceHasSuppFaultCfgAndCurStsAttribs);

                supportBits.ExtendedOptionBitsSupported = ((0 == deviceHasSuppFaultCfgAndCurStsAttribs)
                                                                                   ? false
                                                                                   : true);

                //G1062 BIT 24
                attributeIdentifier = 24;
                int deviceHasSuppCommDv;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber, attributeIdentifier, out deviceHasSuppCommDv);

                supportBits.FamilyCodeListSupported = ((0 == deviceHasSuppCommDv)
                                                                                   ? false
                                                                                   : true);

                //G1062 BIT 25
                attributeIdentifier = 25;
                int deviceHasSuppPFXDevSetup;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber, attributeIdentifier, out deviceHasSuppPFXDevSetup);

                supportBits.LanguageCodeListSupported = ((0 == deviceHasSuppPFXDevSetup)
                                                                                   ? false
                                                                                   : true);

                //G1062 BIT 26
                attributeIdentifier = 26;
                int deviceHasSuppPresetSpeedAttribs;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber, attributeIdentifier, out deviceHasSuppPresetSpeedAttribs);

                supportBits.TechSupportTextSupported = ((0 == deviceHasSuppPresetSpeedAttribs)
                                                                                   ? false
                                                                                   : true);
                //G1062 BIT 27
                attributeIdentifier = 27;
                int deviceHasSuppWVMobile;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber, attributeIdentifier, out deviceHasSuppWVMobile);

                supportBits.LoBit27_DPI_Bit27 = ((0 == deviceHasSuppWVMobile)
                                                                                   ? false
                                                                                   : true);

                //G1062 BIT 28
                attributeIdentifier = 28;
                int suppTPMLinkedList;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber, attributeIdentifier, out suppTPMLinkedList);

                // Identifier 28 is the same flag Initialize reads to set m_bIsPeripheral.
                supportBits.DeviceIsPeripheral = ((0 == suppTPMLinkedList)
                                                                                   ? false
                                                                                   : true);

                //G1062 BIT 29
                attributeIdentifier = 29;
                int suppCIP;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber, attributeIdentifier, out suppCIP);

                supportBits.ParameterAccess_PW_Supported = ((0 == suppCIP)
                                                                                   ? false
                                                                                   : true);
                //G1062 BIT 30
                attributeIdentifier = 30;
                int suppDownloadHexFile;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber, attributeIdentifier, out suppDownloadHexFile);

                supportBits.ParameterMax_PW_ValSupported = ((0 == suppDownloadHexFile)
                                                                                   ? false
                                                                                   : true);
                //G1062 BIT 31
                attributeIdentifier = 31;
                int deviceHasSuppReferenceClass;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber,
                   attributeIdentifier, out deviceHasSuppReferenceClass);

                // This is the last G1062 bit. The identifiers that follow continue the numbering
                // at 32 for the G1057 group.
                supportBits.CommonLogicStatusRedefSupported = ((0 == deviceHasSuppReferenceClass)
                                                                                   ? false
                                                                                   : true);

                //G1057 BIT 0
                attributeIdentifier = 32;
                // From here on, identifier 32 + n is G1057 bit n, up to identifier 63 for bit 31.
                int suppCustomDeviceFunctions = 0;
                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber,
                   attributeIdentifier, out suppCustomDeviceFunctions);

                supportBits.CustomDeviceFunctionSupported = ((0 == suppCustomDeviceFunctions)
                                                                                   ? false
                                                                                   : true);

                //G1057 BIT 1
                attributeIdentifier = 33;
                int supportSmartList;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber,
                   attributeIdentifier, out supportSmartList);

                supportBits.SmartListFunctionSupported = ((0 == supportSmartList)
                                                                                   ? false
                                                                                   : true);

                //G1057 BIT 2
                attributeIdentifier = 34;
                int supportSsupportsWritingSmartListmartList;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber,
                   attributeIdentifier, out supportSsupportsWritingSmartListmartList);

                supportBits.WriteSmartListFunctionSupported = ((0 == supportSsupportsWritingSmartListmartList)
                                                                                   ? false
                                                                                   : true);
                //G1057 BIT 3
                attributeIdentifier = 35;
                int supportSupportsUserSetText;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber,
                   attributeIdentifier, out supportSupportsUserSetText);

                supportBits.UserSetTextFunctionSupported = ((0 == supportSupportsUserSetText)
                                                                                   ? false
                                                                                   : true);

                //G1057 BIT 4
                attributeIdentifier = 36;
                int supportsSupportsMultipleUserSets;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber,
                   attributeIdentifier, out supportsSupportsMultipleUserSets);

                supportBits.MultipleUserSetsSupported = ((0 == supportsSupportsMultipleUserSets)
                                                                                   ? false
                                                                                   : true);

                //G1057 BIT 5
                attributeIdentifier = 37;
                int supportsSupportsNVS_Save;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber,
                   attributeIdentifier, out supportsSupportsNVS_Save);

                supportBits.NVS_SaveRequired = ((0 == supportsSupportsNVS_Save)
                                                                                   ? false
                                                                                   : true);
                //G1057 BIT 6
                attributeIdentifier = 38;
                int supportsSupportsNVS_Recall;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber,
                   attributeIdentifier, out supportsSupportsNVS_Recall);

                supportBits.NVS_RecallRequired = ((0 == supportsSupportsNVS_Recall)
                                                                                   ? false
                                                                                   : true);

                //G1057 BIT 7
                attributeIdentifier = 39;
                int supportsSupportsNVS_CommandSelect;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber,
                   attributeIdentifier, out supportsSupportsNVS_CommandSelect);

                supportBits.NVS_CommandSelectSupported = ((0 == supportsSupportsNVS_CommandSelect)
                                                                                   ? false
                                                                                   : true);

                //G1057 BIT 8
                attributeIdentifier = 40;
                int supportsLinkTables;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber,
                   attributeIdentifier, out supportsLinkTables);

                supportBits.LinkTableSupported = ((0 == supportsLinkTables)
                                                                                   ? false
                                                                                   : true);

                //G1057 BIT 9
                attributeIdentifier = 41;
                int MV_SupportsStartupUsesConditionalConfigs;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber,
                   attributeIdentifier, out MV_SupportsStartupUsesConditionalConfigs);

                supportBits.MV_StartupUsesConditionals = ((0 == MV_SupportsStartupUsesConditionalConfigs)
                                                                                   ? false
                                                                                   : true);

                //G1057 BIT 10
                attributeIdentifier = 42;
                int supportsSupportsStartupSelection;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber,
                   attributeIdentifier, out supportsSupportsStartupSelection);

                supportBits.MV_StartupSelectionSupported = ((0 == supportsSupportsStartupSelection)
                                                                                   ? false
                                                                                   : true);
                //G1057 BIT 11
                attributeIdentifier = 43;
                int flash_SupportsStatus;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber,
                   attributeIdentifier, out flash_SupportsStatus);

                supportBits.FlashObjectSupportsStatus = ((0 == flash_SupportsStatus)
                                                                                   ? false
                                                                                   : true);

                //G1057 BIT 12
                attributeIdentifier = 44;
                int supportsRealTimeClock;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber,
                   attributeIdentifier, out supportsRealTimeClock);

                supportBits.RealTimeClockSupported = ((0 == supportsRealTimeClock)
                                                                                   ? false
                                                                                   : true);
                //G1057 BIT 13
                attributeIdentifier = 45;
                int OnlyAllowsFaultInst1;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber,
                   attributeIdentifier, out OnlyAllowsFaultInst1);

                // Identifier 45 is G1057 bit 13. Like every other entry, its field is true for any
                // nonzero flag value.
                supportBits.OnlyFaultInst1Supported = ((0 == OnlyAllowsFaultInst1)
                                                                                   ? false
                                                                                   : true);
                //G1057 BIT 14
                attributeIdentifier = 46;
                int OnlyAllowsAlarmInst1;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber,
                   attributeIdentifier, out OnlyAllowsAlarmInst1);

                supportBits.OnlyAlarmInst1Supported = ((0 == OnlyAllowsAlarmInst1)
                                                                                   ? false
                                                                                   : true);
                //G1057 BIT 15
                attributeIdentifier = 47;
                int supportsSupportsStatusList;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber,
                   attributeIdentifier, out supportsSupportsStatusList);

                supportBits.StatusListFunctionSupported = ((0 == supportsSupportsStatusList)
                                                                                   ? false
                                                                                   : true);
                //G1057 BIT 16
                attributeIdentifier = 48;
                int supportsSupportsWritingStatusList;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber,
                   attributeIdentifier, out supportsSupportsWritingStatusList);

                supportBits.WritableStatusListSupported = ((0 == supportsSupportsWritingStatusList)
                                                                                   ? false
                                                                                   : true);
                //G1057 BIT 17
                attributeIdentifier = 49;
                int supportsSuppLongHelpText;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber,
                   attributeIdentifier, out supportsSuppLongHelpText);

                supportBits.LongHelpTextSupported = ((0 == supportsSuppLongHelpText)
                                                                                   ? false
                                                                                   : true);
                //G1057 BIT 18
                attributeIdentifier = 50;
                int supportsWritingLongHelpText;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber,
                   attributeIdentifier, out supportsWritingLongHelpText);

                supportBits.WriteLongHelpTextSupported = ((0 == supportsWritingLongHelpText)
                                                                                   ? false
                                                                                   : true);
                //G1057 BIT 19
                attributeIdentifier = 51;
                int supportsResetCommand;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber,
                   attributeIdentifier, out supportsResetCommand);

                supportBits.ResetCommandSupported = ((0 == supportsResetCommand)
                                                                                   ? false
                                                                                   : true);
                //G1057 BIT 20
                attributeIdentifier = 52;
                int supportsFaultDataClass;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber,
                   attributeIdentifier, out supportsFaultDataClass);

                supportBits.FaultDataSupported = ((0 == supportsFaultDataClass)
                                                                                   ? false
                                                                                   : true);
                //G1057 BIT 21
                attributeIdentifier = 53;
                int supportsAlarmDataClass;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber,
                   attributeIdentifier, out supportsAlarmDataClass);

                supportBits.AlarmDataSupported = ((0 == supportsAlarmDataClass)
                                                                                   ? false
                                                                                   : true);
                //G1057 BIT 22
                attributeIdentifier = 54;
                int supportsFW_UUID;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber,
                   attributeIdentifier, out supportsFW_UUID);

                supportBits.FW_UUID_Supported = ((0 == supportsFW_UUID)
                                                                                   ? false
                                                                                   : true);
                //G1057 BIT 23
                attributeIdentifier = 55;
                int supports4DigitBarGraph;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber,
                   attributeIdentifier, out supports4DigitBarGraph);

                supportBits.ProcessDisplayBarGraphSupported = ((0 == supports4DigitBarGraph)
                                                                                   ? false
                                                                                   : true);
                //G1057 BIT 24
                attributeIdentifier = 56;
                int supports_Write_TrendFile;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber,
                   attributeIdentifier, out supports_Write_TrendFile);

                supportBits.WriteTrendFileSupported = ((0 == supports_Write_TrendFile)
                                                                                   ? false
                                                                                   : true);
                //G1057 BIT 25
                attributeIdentifier = 57;
                int supportsDeviceSerialNumber;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber,
                   attributeIdentifier, out supportsDeviceSerialNumber);

                supportBits.DeviceSerialNumberSupported = ((0 == supportsDeviceSerialNumber)
                                                                                   ? false
                                                                                   : true);
                //G1057 BIT 26
                attributeIdentifier = 58;
                int bSupportsPeripheralRefFdbk;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber,
                   attributeIdentifier, out bSupportsPeripheralRefFdbk);

                supportBits.PeripheralRefFdbkSupported = ((0 == bSupportsPeripheralRefFdbk)
                                                                                   ? false
                                                                                   : true);
                //G1057 BIT 27
                attributeIdentifier = 59;
                int bSupportsXferBetweenUserSets;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber,
                   attributeIdentifier, out bSupportsXferBetweenUserSets);

                supportBits.XferBetweenUserSetsSupported = ((0 == bSupportsXferBetweenUserSets)
                                                                                   ? false
                                                                                   : true);
                //G1057 BIT 28
                attributeIdentifier = 60;
                int bSupportsParameterAlias;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber,
                   attributeIdentifier, out bSupportsParameterAlias);

                supportBits.ParameterAliasSupported = ((0 == bSupportsParameterAlias)
                                                                                   ? false
                                                                                   : true);
                //G1057 BIT 29
                attributeIdentifier = 61;
                int bSupportsUserSetAccess;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber,
                   attributeIdentifier, out bSupportsUserSetAccess);

                supportBits.UserSetAccessSupported = ((0 == bSupportsUserSetAccess)
                                                                                   ? false
                                                                                   : true);
                //G1057 BIT 30
                attributeIdentifier = 62;
                int bSupportsParameterErrorClass;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber,
                   attributeIdentifier, out bSupportsParameterErrorClass);

                supportBits.ParameterErrorClassSupported = ((0 == bSupportsParameterErrorClass)
                                                                                   ? false
                                                                                   : true);

                //G1057 BIT 31
                attributeIdentifier = 63;
                int bSupportsPeripheralCtrlSourceSelParam;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber,
                   attributeIdentifier, out bSupportsPeripheralCtrlSourceSelParam);

                // The last flag, identifier 63, is G1057 bit 31. Reaching the end of the try means
                // all 64 flags were read.
                supportBits.PeripheralCtrlSourceSelParam = ((0 == bSupportsPeripheralCtrlSourceSelParam)
                                                                                   ? false
                                                                                   : true);
            }

            catch (Exception ex)
            {
                Console.WriteLine("GetDeviceSupportBits 1 Unexpected COM exception: " + ex.Message);
                return -1;
            }
            // 0 is returned only after all 64 flag reads succeed.
            return 0;
        }

        /// <summary>
        /// Get the Virtual Device's Extended Device Support Bits. Calls GetDeviceAttributeFlag to
        /// determine appropriate support for the G1192 Extended Command Options
        /// </summary>
        /// <param name="extendedSupportBits"></param>
        /// <returns></returns>
        public virtual int GetDeviceExtendedSupportBits(out ExtendedProductOptionSupportBits extendedSupportBits)
        {
            //set default
            extendedSupportBits = new ExtendedProductOptionSupportBits();


            // Get Device Support Bits
            try
            {
                // G1192 bit n is read as DeviceFlag value 100 + n, so bit 0 uses identifier 100
                // and bit 15 uses identifier 115.
                int attributeIdentifier;

                //G1192 BIT 0
                attributeIdentifier = (int)DeviceFlag.SecurityAwareDevice;
                int securityAwareDevice;

                // As in GetDeviceSupportBits, a nonzero flag sets the field, and the first throw
                // returns -1 with the earlier fields already filled.
                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber, attributeIdentifier, out securityAwareDevice);

                extendedSupportBits.SecurityAwareDevice = ((0 == securityAwareDevice)
                                                                                   ? false
                                                                                   : true);

                //G1192 BIT 1
                attributeIdentifier = (int)DeviceFlag.SecurityEnabledDevice;
                int securityEnabledDevice;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber, attributeIdentifier, out securityEnabledDevice);

                extendedSupportBits.SecurityEnabledDevice = ((0 == securityEnabledDevice)
                                                                                   ? false
                                                                                   : true);

                //G1192 BIT 2
                attributeIdentifier = (int)DeviceFlag.SupportsDPI_IO_ReferenceObject;
                int deviceHasSuppDPI_IO_Class;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber, attributeIdentifier, out deviceHasSuppDPI_IO_Class);

                extendedSupportBits.DPI_IO_ReferenceObjectSupported = ((0 == deviceHasSuppDPI_IO_Class)
                                                                                   ? false
                                                                                   : true);

                //G1192 BIT 3
                attributeIdentifier = (int)DeviceFlag.SupportsDPI_ParamObj_RAM_ParamVal;
                int deviceHasSuppRAM_ParameterValueClass;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber, attributeIdentifier, out deviceHasSuppRAM_ParameterValueClass);

                extendedSupportBits.DPI_RAM_ParameterValueSupported = ((0 == deviceHasSuppRAM_ParameterValueClass)
                                                                                   ? false
                                                                                   : true);

                //G1192 BIT 4
                attributeIdentifier = (int)DeviceFlag.SupportsInternationalStrings;
                int supportsInternationalStrings;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber, attributeIdentifier, out supportsInternationalStrings);

                extendedSupportBits.InternationalStringsSupported = ((0 == supportsInternationalStrings)
                                                                                   ? false
                                                                                   : true);

                //G1192 BIT 5
                attributeIdentifier = (int)DeviceFlag.SupportsVirtualAccess;
                int supportsVirtualAccess;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber, attributeIdentifier, out supportsVirtualAccess);

                extendedSupportBits.VirtualAccessSupported = ((0 == supportsVirtualAccess)
                                                                                   ? false
                                                                                   : true);


                //G1192 BIT 6
                attributeIdentifier = (int)DeviceFlag.HasRealObjects;
                int hasRealObjects;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber, attributeIdentifier, out hasRealObjects);

                // These real and virtual object flags are separate from attribute 506, which
                // GetDeviceType uses. This method does not change m_bHasReal or m_bHasVirt.
                extendedSupportBits.DeviceHasRealObjects = ((0 == hasRealObjects)
                                                                                   ? false
                                                                                   : true);

                //G1192 BIT 7
                attributeIdentifier = (int)DeviceFlag.HasVirtualObjects;
                int hasVirtualObjects;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber, attributeIdentifier, out hasVirtualObjects);

                extendedSupportBits.DeviceHasVirtualObjects = ((0 == hasVirtualObjects)
                                                                                   ? false
                                                                                   : true);
                //G1192 BIT 8
                attributeIdentifier = (int)DeviceFlag.SupportsDLX;
                int supportsDeviceLogix;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber, attributeIdentifier, out supportsDeviceLogix);

                extendedSupportBits.DeviceLogixSupported = ((0 == supportsDeviceLogix)
                                                                                   ? false
                                                                                   : true);

                //G1192 BIT 9
                attributeIdentifier = (int)DeviceFlag.SupportsRatingTableObject;
                int supportsRatingTableObject;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber, attributeIdentifier, out supportsRatingTableObject);

                extendedSupportBits.RatingTableObjectSupported = ((0 == supportsRatingTableObject)
                                                                                   ? false
                                                                                   : true);
                //G1192 BIT 10
                attributeIdentifier = (int)DeviceFlag.SupportsKeyInfoClassAttribute;
                int supportsKeyInfoClass;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber, attributeIdentifier, out supportsKeyInfoClass);

                extendedSupportBits.DeviceObjectKeySupported = ((0 == supportsKeyInfoClass)
                                                                                   ? false
                                                                                   : true);

                //G1192 BIT 11
                attributeIdentifier = (int)DeviceFlag.SupportsSafetyObjects;
                int supportsSafetopbjects;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber, attributeIdentifier, out supportsSafetopbjects);

                extendedSupportBits.SafetyObjectsSupported = ((0 == supportsSafetopbjects)
                                                                                   ? false
                                                                                   : true);

                //G1192 BIT 12
                attributeIdentifier = (int)DeviceFlag.SupportsCIP_Safety;
                int supportsCIP_Safety;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber, attributeIdentifier, out supportsCIP_Safety);

                extendedSupportBits.CIPSafetySupported = ((0 == supportsCIP_Safety)
                                                                                   ? false
                                                                                   : true);

                //G1192 BIT 13
                attributeIdentifier = (int)DeviceFlag.SupportsCIP_AccessObject;
                int supportsCIP_AccessObject;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber, attributeIdentifier, out supportsCIP_AccessObject);

                extendedSupportBits.CIPAccessObjectSupported = ((0 == supportsCIP_AccessObject)
                                                                                   ? false
                                                                                   : true);

                //G1192 BIT 14
                attributeIdentifier = (int)DeviceFlag.SupportsUnhiddenParameterList;
                int supportsUnhiddenParameterList;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber, attributeIdentifier, out supportsUnhiddenParameterList);

                extendedSupportBits.UnhiddenParameterListSupported = ((0 == supportsUnhiddenParameterList)
                                                                                   ? false
                                                                                   : true);


                //G1192 BIT 15
                attributeIdentifier = (int)DeviceFlag.SupportsPortVerificationObject;
                int supportsPortVerificationObject;

                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber, attributeIdentifier, out supportsPortVerificationObject);

                extendedSupportBits.PortVerificationObjectSupported = ((0 == supportsPortVerificationObject)
                                                                                   ? false
                                                                                   : true);
            }

            catch (Exception ex)
            {
                Console.WriteLine("GetDeviceExtendedSupportBits 1 Unexpected COM exception: " + ex.Message);
                return -1;
            }
            // 0 is returned only after all 16 extended flag reads succeed.
            return 0;
        }
        // Public methods ------------------------------------------------------------------

        /// <summary>
        /// Gets dual-virtual device's G1062, G1057 and G1192 support bits from the virtual port only
        /// </summary>
        /// <param name="supportBits"></param>
        /// <param name="extendedSupportBits"></param>
        /// <returns></returns>
        public virtual int GetDual_VirtualDeviceSupportBits(
            out ProductOptionSupportBits supportBits,
            out ExtendedProductOptionSupportBits extendedSupportBits)
        {
            // mostly default returns
            supportBits = new ProductOptionSupportBits();
            // Both outputs are created before the data read, so every return path, including -1,
            // hands back default objects rather than null.
            extendedSupportBits = new ExtendedProductOptionSupportBits();
            // Expected to hold at least four comma-separated decimal integers: index 0 is the
            // G1057 word, index 1 the G1062 word, and index 3 the G1192 word.
            string bitmaps;
            // nHelpID and nSubtype only receive the call's other outputs and are not read
            // afterwards.
            int nHelpID, nSubtype;
            // There is no try block here. A COM failure, a null manager, a null string, or a field
            // int.Parse cannot read (FormatException, or OverflowException for values above
            // 2147483647) reaches the caller as an exception rather than -1.
            m_IRADrvSchemaManObj.GetGenericData(m_nSchemaInstanceNumber, 1060, 
                out bitmaps, out nHelpID, out nSubtype);

            // the bitmaps are in one string, comma separated
            string[] strBitmaps = bitmaps.Split(new char[] { ',' });
            // Fewer than four fields returns -1 with both outputs at their defaults; for example,
            // "1,2,3" splits into three. Bit n is tested with bitmap & (1 << n). For n = 31 the
            // mask is int.MinValue, so a field of "-2147483648" sets only the bit 31 property,
            // while "5" sets bits 0 and 2.
            if (strBitmaps.Length < 4)
            {
                // Returns before any field is parsed, so no property has been set yet.
                return -1;
            }
            // second word to G1062 ProductOption SupportOptions
            int bitmap = int.Parse(strBitmaps[1]);
            //G1062 BIT 0
            supportBits.ProcessDisplayClassSupported =
               ((bitmap & (1 << 0)) == 0)
               ? false
               : true;

            //G1062 BIT 1
            supportBits.StartupClassSupported =
               ((bitmap & (1 << 1)) == 0)
               ? false
               : true;

            //G1062 BIT 2
            supportBits.MVStartupClassSupported =
               ((bitmap & (1 << 2)) == 0)
               ? false
               : true;

            //G1062 BIT 3
            supportBits.InBootMode =
               ((bitmap & (1 << 3)) == 0)
               ? false
               : true;

            //G1062 BIT 4
            supportBits.TrendClassSupported =
               ((bitmap & (1 << 4)) == 0)
               ? false
               : true;

            //G1062 BIT 5
            supportBits.GroupClassSupported =
               ((bitmap & (1 << 5)) == 0)
               ? false
               : true;

            //G1062 BIT 6
            supportBits.PasswordClassSupported =
               ((bitmap & (1 << 6)) == 0)
               ? false
               : true;
            //G1062 BIT 7
            supportBits.AlarmClassSupported =
               ((bitmap & (1 << 7)) == 0)
               ? false
               : true;

            //G1062 BIT 8
            supportBits.BitEnumClassSupported =
               ((bitmap & (1 << 8)) == 0)
               ? false
               : true;

            //G1062 BIT 9
            supportBits.FlashClassSupported =
               ((bitmap & (1 << 9)) == 0)
               ? false
               : true;
            //G1062 BIT 10
            supportBits.ApplicationSetClassSupported =
               ((bitmap & (1 << 10)) == 0)
               ? false
               : true;

            //G1062 BIT 11
            supportBits.RouterClassSupported =
               ((bitmap & (1 << 11)) == 0)
               ? false
               : true;

            //G1062 BIT 12
            supportBits.TimeClassSupported =
               ((bitmap & (1 << 12)) == 0)
               ? false
               : true;

            //G1062 BIT 13
            supportBits.SpeedProfileClassSupported =
               ((bitmap & (1 << 13)) == 0)
               ? false
               : true;

            //G1062 BIT 14
            supportBits.SelectionObjectClassSupported =
               ((bitmap & (1 << 14)) == 0)
               ? false
               : true;

            //G1062 BIT 15
            supportBits.HelpTextClassSupported =
               ((bitmap & (1 << 15)) == 0)
               ? false
               : true;

            //G1062 BIT 16
            supportBits.MFG_DataClassSupported =
               ((bitmap & (1 << 16)) == 0)
               ? false
               : true;

            //G1062 BIT 17
            supportBits.ConfigurationClassSupported =
               ((bitmap & (1 << 17)) == 0)
               ? false
               : true;

            //G1062 BIT 18
            supportBits.DiagnosticClassSupported =
               ((bitmap & (1 << 18)) == 0)
               ? false
               : true;

            //G1062 BIT 19
            supportBits.EnumClassSupported =
               ((bitmap & (1 << 19)) == 0)
               ? false
               : true;

            //G1062 BIT 20
            supportBits.DPI_LimitsSupported =
               ((bitmap & (1 << 20)) == 0)
               ? false
               : true;

            //G1062 BIT 21
            supportBits.DPI_LED_StatusSupported =
               ((bitmap & (1 << 21)) == 0)
               ? false
               : true;
            //G1062 BIT 22
            supportBits.DPI_FunctionKeySupported =
               ((bitmap & (1 << 22)) == 0)
               ? false
               : true;

            //G1062 BIT 23
            supportBits.ExtendedOptionBitsSupported =
               ((bitmap & (1 << 23)) == 0)
               ? false
               : true;

            //G1062 BIT 24
            supportBits.FamilyCodeListSupported =
               ((bitmap & (1 << 24)) == 0)
               ? false
               : true;

            //G1062 BIT 25
            supportBits.LanguageCodeListSupported =
               ((bitmap & (1 << 25)) == 0)
               ? false
               : true;

            //G1062 BIT 26
            supportBits.TechSupportTextSupported =
               ((bitmap & (1 << 26)) == 0)
               ? false
               : true;
            //G1062 BIT 27
            supportBits.LoBit27_DPI_Bit27 =
               ((bitmap & (1 << 27)) == 0)
               ? false
               : true;

            //G1062 BIT 28
            supportBits.DeviceIsPeripheral =
               ((bitmap & (1 << 28)) == 0)
               ? false
               : true;

            //G1062 BIT 29
            supportBits.ParameterAccess_PW_Supported =
               ((bitmap & (1 << 29)) == 0)
               ? false
               : true;
            //G1062 BIT 30
            supportBits.ParameterMax_PW_ValSupported =
               ((bitmap & (1 << 30)) == 0)
               ? false
               : true;
            //G1062 BIT 31
            supportBits.CommonLogicStatusRedefSupported =
               ((bitmap & (1 << 31)) == 0)
               ? false
               : true;

            // first word to G1057 ProductOption SupportOptions
            bitmap = int.Parse(strBitmaps[0]);
            //G1057 BIT 0
            supportBits.CustomDeviceFunctionSupported =
               ((bitmap & (1 << 0)) == 0)
               ? false
               : true;


            //G1057 BIT 1
            supportBits.SmartListFunctionSupported =
               ((bitmap & (1 << 1)) == 0)
               ? false
               : true;

            //G1057 BIT 2
            supportBits.WriteSmartListFunctionSupported =
               ((bitmap & (1 << 2)) == 0)
               ? false
               : true;
            //G1057 BIT 3
            supportBits.UserSetTextFunctionSupported =
               ((bitmap & (1 << 3)) == 0)
               ? false
               : true;

            //G1057 BIT 4
            supportBits.MultipleUserSetsSupported =
               ((bitmap & (1 << 4)) == 0)
               ? false
               : true;

            //G1057 BIT 5
            supportBits.NVS_SaveRequired =
               ((bitmap & (1 << 5)) == 0)
               ? false
               : true;

            //G1057 BIT 6
            supportBits.NVS_RecallRequired =
               ((bitmap & (1 << 6)) == 0)
               ? false
               : true;
            //G1057 BIT 7
            supportBits.NVS_CommandSelectSupported =
               ((bitmap & (1 << 7)) == 0)
               ? false
               : true;

            //G1057 BIT 8
            supportBits.LinkTableSupported =
               ((bitmap & (1 << 8)) == 0)
               ? false
               : true;
            //G1057 BIT 9
            supportBits.MV_StartupUsesConditionals =
               ((bitmap & (1 << 9)) == 0)
               ? false
               : true;

            //G1057 BIT 10
            supportBits.MV_StartupSelectionSupported =
               ((bitmap & (1 << 10)) == 0)
               ? false
               : true;
            //G1057 BIT 11
            supportBits.FlashObjectSupportsStatus =
               ((bitmap & (1 << 11)) == 0)
               ? false
               : true;

            //G1057 BIT 12
            supportBits.RealTimeClockSupported =
               ((bitmap & (1 << 12)) == 0)
               ? false
               : true;
            //G1057 BIT 13
            supportBits.OnlyFaultInst1Supported =
               ((bitmap & (1 << 13)) == 0)
               ? false
               : true;
            //G1057 BIT 14
            supportBits.OnlyAlarmInst1Supported =
               ((bitmap & (1 << 14)) == 0)
               ? false
               : true;
            //G1057 BIT 15
            supportBits.StatusListFunctionSupported =
               ((bitmap & (1 << 15)) == 0)
               ? false
               : true;
            //G1057 BIT 16
            supportBits.WritableStatusListSupported =
               ((bitmap & (1 << 16)) == 0)
               ? false
               : true;
            //G1057 BIT 17
            supportBits.LongHelpTextSupported =
               ((bitmap & (1 << 17)) == 0)
               ? false
               : true;
            //G1057 BIT 18
            supportBits.WriteLongHelpTextSupported =
               ((bitmap & (1 << 18)) == 0)
               ? false
               : true;
            //G1057 BIT 19
            supportBits.ResetCommandSupported =
               ((bitmap & (1 << 19)) == 0)
               ? false
               : true;
            //G1057 BIT 20
            supportBits.FaultDataSupported =
               ((bitmap & (1 << 20)) == 0)
               ? false
               : true;
            //G1057 BIT 21
            supportBits.AlarmDataSupported =
               ((bitmap & (1 << 21)) == 0)
               ? false
               : true;
            //G1057 BIT 22
            supportBits.FW_UUID_Supported =
               ((bitmap & (1 << 22)) == 0)
               ? false
               : true;
            //G1057 BIT 23
            supportBits.ProcessDisplayBarGraphSupported =
               ((bitmap & (1 << 23)) == 0)
               ? false
               : true;
            //G1057 BIT 24
            supportBits.WriteTrendFileSupported =
               ((bitmap & (1 << 24)) == 0)
               ? false
               : true;
            //G1057 BIT 25
            supportBits.DeviceSerialNumberSupported =
               ((bitmap & (1 << 25)) == 0)
               ? false
               : true;
            //G1057 BIT 26
            supportBits.PeripheralRefFdbkSupported =
               ((bitmap & (1 << 26)) == 0)
               ? false
               : true;
            //G1057 BIT 27
            supportBits.XferBetweenUserSetsSupported =
               ((bitmap & (1 << 27)) == 0)
               ? false
               : true;
            //G1057 BIT 28
            supportBits.ParameterAliasSupported =
               ((bitmap & (1 << 28)) == 0)
               ? false
               : true;
            //G1057 BIT 29
            supportBits.UserSetAccessSupported =
               ((bitmap & (1 << 29)) == 0)
               ? false
               : true;
            //G1057 BIT 30
            supportBits.ParameterErrorClassSupported =
               ((bitmap & (1 << 30)) == 0)
               ? false
               : true;
            //G1057 BIT 31
            supportBits.PeripheralCtrlSourceSelParam =
               ((bitmap & (1 << 31)) == 0)
               ? false
               : true;

            // fourth word to G1192 ProductOption Support Options
            bitmap = int.Parse(strBitmaps[3]);
            //G1192 BIT 0
            extendedSupportBits.SecurityAwareDevice =
               ((bitmap & (1 << 0)) == 0)
               ? false
               : true;

            //G1192 BIT 1
            extendedSupportBits.SecurityEnabledDevice =
               ((bitmap & (1 << 1)) == 0)
               ? false
               : true;

            //G1192 BIT 2
            extendedSupportBits.DPI_IO_ReferenceObjectSupported =
               ((bitmap & (1 << 2)) == 0)
               ? false
               : true;

            //G1192 BIT 3
            extendedSupportBits.DPI_RAM_ParameterValueSupported =
               ((bitmap & (1 << 3)) == 0)
               ? false
               : true;

            //G1192 BIT 4
            extendedSupportBits.InternationalStringsSupported =
               ((bitmap & (1 << 4)) == 0)
               ? false
               : true;

            //G1192 BIT 5
            extendedSupportBits.VirtualAccessSupported =
               ((bitmap & (1 << 5)) == 0)
               ? false
               : true;


            //G1192 BIT 6
            extendedSupportBits.DeviceHasRealObjects =
               ((bitmap & (1 << 6)) == 0)
               ? false
               : true;

            //G1192 BIT 7
            extendedSupportBits.DeviceHasVirtualObjects =
               ((bitmap & (1 << 7)) == 0)
               ? false
               : true;
            //G1192 BIT 8
            extendedSupportBits.DeviceLogixSupported =
               ((bitmap & (1 << 8)) == 0)
               ? false
               : true;

            //G1192 BIT 9
            extendedSupportBits.RatingTableObjectSupported =
               ((bitmap & (1 << 9)) == 0)
               ? false
               : true;
            //G1192 BIT 10
            extendedSupportBits.DeviceObjectKeySupported =
               ((bitmap & (1 << 10)) == 0)
               ? false
               : true;

            //G1192 BIT 11
            extendedSupportBits.SafetyObjectsSupported =
               ((bitmap & (1 << 11)) == 0)
               ? false
               : true;

            //G1192 BIT 12
            extendedSupportBits.CIPSafetySupported =
               ((bitmap & (1 << 12)) == 0)
               ? false
               : true;

            //G1192 BIT 13
            extendedSupportBits.CIPAccessObjectSupported =
               ((bitmap & (1 << 13)) == 0)
               ? false
               : true;

            //G1192 BIT 14
            extendedSupportBits.UnhiddenParameterListSupported =
               ((bitmap & (1 << 14)) == 0)
               ? false
               : true;


            //G1192 BIT 15
            extendedSupportBits.PortVerificationObjectSupported =
               ((bitmap & (1 << 15)) == 0)
               ? false
               : true;
            // Only bits 0 to 15 of the G1192 word are mapped; its higher bits are not examined.
            return 0;
        }


        /// <summary>
        /// Returns vendor-specific data objects read from the device's generic data
        /// </summary>
        /// <param name="isVirtual"></param>
        /// <param name="messages"></param>
        /// <returns></returns>
        public int GetAdcData(bool isVirtual, out List<DpiMsg> messages)
        {
            // The list is created first, so the caller always gets a list, possibly partly filled,
            // even when -1 is returned.
            messages = new List<DpiMsg>();

            int instance;

            // read the virtual port data only if a device supports real and virtual and the
            // user requests virtual
            if (isVirtual && HasReal && HasVirtual)
            {
                // Generic data instance 3052 is read only when the caller asks for virtual data
                // and the device has both kinds.
                instance = 3052;
            }
            else
            {
                // A virtual request on a single-kind device also reads 3051, yet each message is
                // still marked VirtualPort = true, because that field copies isVirtual.
                instance = 3051;
            }

            try
            {
                string strPackedMsgInfo;
                int iPacketLength, nBitMask;
                // iPacketLength and nBitMask receive the call's other outputs; the unpacking below
                // relies only on the string's length.
                m_IRADrvSchemaManObj.GetGenericData(m_nSchemaInstanceNumber, instance,
                    out strPackedMsgInfo, out iPacketLength, out nBitMask);

                // the packed data is carried in a string, translate it to a byte array
                byte[] buf = new byte[strPackedMsgInfo.Length * 2];
                // Each char becomes two bytes in the machine's byte order, so a 3-char string
                // gives a 6-byte buffer whose length is always even. A null string throws into the
                // catch. The loop runs while at least four bytes remain, so a single trailing byte
                // is skipped.
                Buffer.BlockCopy(strPackedMsgInfo.ToCharArray(), 0, buf, 0, buf.Length);

                // unpack the messages and return them as a list of DpiMsg objects.
                // Each entry contains Class, Instance (2 bytes), Attribute, Count, Data
                for (int i = 0; i < buf.Length - 3; )
                {
                    // Entry layout: class (1 byte), instance (2 bytes), attribute (1), count (1),
                    // then count data bytes. Example on a little-endian machine: 0F 01 00 02 02 AA
                    // BB gives Class 15, Instance 1, Attribute 2 and Data {AA, BB}, and advances i
                    // by 7.
                    DpiMsg Msg = new DpiMsg();
                    Msg.Class = buf[i++];
                    Msg.Instance = BitConverter.ToUInt16(buf, i);
                    i += 2;
                    Msg.Attribute = buf[i++];
                    // count is a single byte, so one entry carries at most 255 data bytes. A count
                    // running past the buffer makes Array.Copy throw, which returns -1 with the
                    // earlier entries kept.
                    byte count = buf[i++];
                    Msg.Data = new byte[count];
                    Array.Copy(buf, i, Msg.Data, 0, count);
                    i += count;
                    // The port number is cast to a byte, and Service is the same constant, 0x63,
                    // for every entry.
                    Msg.PortNumber = (byte)m_nPortNumber;
                    Msg.Service = 0x63;
                    Msg.VirtualPort = isVirtual;
                    messages.Add(Msg);
                }
            }

            catch (Exception ex)
            {
                Console.WriteLine("Unexpected COM exception: " + ex.Message);
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Retrieves the XML device definition from a device
        /// </summary>
        /// <returns></returns>
        public string GetDeviceDefinition()
        {
            // There is no try block: a COM failure or a null manager reaches the caller as an
            // exception.
            string deviceDefinition;
            m_IRADrvSchemaManObj.GetDeviceDefinition(m_nSchemaInstanceNumber,
                out deviceDefinition);
            return deviceDefinition;
        }

        /// <summary>
        /// Takes an XML device definition, with no need for a device to be online
        /// </summary>
        /// <param name="definition"></param>
        /// <returns></returns>
        public int CreateNewSchema(string definition)
        {
            // Passes _CREATE_SCHEMA_BY_DEVICE_DEFINITION with the definition text, an empty string
            // and 0. errorRespond is received, but only the new instance number reaches the
            // caller, and exceptions propagate.
            int schemaInstance, errorRespond;
            m_IRADrvSchemaManObj.CreateSchemaInstance(_CREATE_SCHEMA_BY_DEVICE_DEFINITION, 
                definition, string.Empty, 0,
                out schemaInstance, out errorRespond);
            return schemaInstance;
        }

        /// <summary>
        /// Creates and attaches offline virtual devices to host schemas
        /// </summary>
        /// <param name="definition"></param>
        /// <param name="hostSchema"></param>
        /// <param name="port"></param>
        /// <returns></returns>
        public int CreateAndAttachSchema(string definition, int hostSchema, int port)
        {
            // Creation must come first, because AddAdapterPort needs the new instance number. Both
            // calls write errorRespond, and the method returns only schemaInstance.
            int schemaInstance, errorRespond;
            // create a new schema from the definition, associated with the host schema
            m_IRADrvSchemaManObj.CreateSchemaInstanceV2(_CREATE_SCHEMA_BY_DEVICE_DEFINITION,
              definition, string.Empty, 0, hostSchema, out schemaInstance, out errorRespond);

            // attach the new schema as a port of the host schema
            m_IRADrvSchemaManObj.AddAdapterPort(hostSchema, port, schemaInstance,
               out errorRespond);

            return schemaInstance;
        }

        /// <summary>
        /// copy a device's configuration objects to another schema
        /// </summary>
        /// <param name="fromSchema"></param>
        /// <param name="toSchema"></param>
        public void CopySchemaInfo(int fromSchema, int toSchema)
        {
            // Copy DLX HLP data if the target supports it
            int bIsHighLine = 0;

            // The DLX flag is read on the target schema, not the source, so HLP data is copied
            // only when the receiving device reports support.
            m_IRADrvSchemaManObj.GetDeviceAttributeFlag(toSchema,
               (int)DeviceFlag.SupportsDLX, out bIsHighLine);

            if (0 != bIsHighLine)
            {
                int aDataID;
                string aDataString;

                // The data ID and string read from the source are written unchanged to the target
                // by the next call.
                m_IRADrvSchemaManObj.GetDeviceDLXHLPData(fromSchema, // HLP offline data
                   out aDataID, out aDataString);

                m_IRADrvSchemaManObj.SetDeviceDLXHLPData(toSchema, // HLP offline data
                   aDataID, aDataString);
            }

            // Copy Config object

            int helpID;
            string configData;
            // errorResponse first receives GetGenericData's third output and is then overwritten
            // by SetGenericData, so the switch below sees only the result of the write.
            int errorResponse;

            // (I) Get the object
            m_IRADrvSchemaManObj.GetGenericData(fromSchema, // Get the current config data
               3015,
               out configData, out helpID, out errorResponse);
            // A null or empty config string throws before anything is written to the target's
            // config object; the DLX data above may already have been copied by then.
            if (string.IsNullOrEmpty(configData))
            {
                throw new Exception("ERROR: Invalid Config Object");// Source Device Has Invalid Config Object
            }

            // (II) store object to the other device
            m_IRADrvSchemaManObj.SetGenericData(toSchema,
               3012,
               configData, // sending Config object to a different schema 
               helpID,
               out errorResponse); // check for validity

            // pass back errors
            switch (errorResponse)
            {
                // Only 1 and 2 turn into exceptions; 0 and any other value let the method end
                // normally.
                case 1:
                    throw new Exception("Config Object DATA MISMATCH");// Object Data Mismatch
                case 2:
                    throw new Exception("ERROR: Config Object INCOMPATIBLE");  // Device Model Mismatch
                default:
                    break;
            }
        }

        /// <summary>
        /// Gets the language code, which DB Mgr has defined as a value of 2
        /// </summary>
        /// <param name="nLanguageCode"></param>
        /// <returns></returns>
        public virtual int GetLanguageCode(out int nLanguageCode)
        {
            // Language code from attribute 2 of the data instance. The output starts at -1, and a
            // failed read returns -1.
            nLanguageCode = -1;
            try
            {
                m_IRADrvSchemaManObj.GetDeviceAttribute(m_nSchemaInstanceNumber,
                    2, out nLanguageCode);
            }
            catch (Exception ex)
            {
                Console.WriteLine("GetLanguageCode Unexpected COM exception: " + ex.Message);
                return -1;
            }

            return 0;
        }
        
        /// <summary>
        /// Releases the COM reference and nulls the field, so a second Dispose does nothing. Later
        /// getters then fail into their -1 paths, or throw where they have no catch.
        /// </summary>
        public void Dispose()
        {
            if (null != m_IRADrvSchemaManObj)
            {
                Marshal.ReleaseComObject(m_IRADrvSchemaManObj);
                m_IRADrvSchemaManObj = null;
            }
        }

        // Public properties ---------------------------------------------------------------

        public int PortNumber
        {
            get
            {
                return m_nPortNumber;
            }
        }

        public int SchemaInstanceNumber
        {
            get
            {
                return m_nSchemaInstanceNumber;
            }
        }

        public int DisplaySchemaInstanceNumber
        {
            get
            {
                return m_nDisplaySchemaInstanceNumber;
            }
        }

        /// <summary>
        /// Filled by GetDeviceType during Initialize, and read by GetAdcData and the typed
        /// GetLastParameterNumber routing.
        /// </summary>
        public bool HasReal
        {
            get
            {
                return m_bHasReal;
            }
        }

        /// <summary>
        /// True only when attribute 506 had bit 1 set on a port other than 0 and SkipVirtual did
        /// not hold.
        /// </summary>
        public bool HasVirtual
        {
            get
            {
                return m_bHasVirt;
            }
        }

        /// <summary>
        /// Computed once in Initialize; GetDeviceInfo and GetDeviceType consult it before reading
        /// attribute 202.
        /// </summary>
        public bool IsPeripheral
        {
            get
            {
                return m_bIsPeripheral;
            }
        }

        /// <summary>
        /// Fixed during Initialize, and it selects which diagnostic type uses statistic 21.
        /// </summary>
        public bool UseVirtualDiagnostic
        {
            get
            {
                return m_bUseVirtDiag;
            }
        }

        /// <summary>
        /// Either PowerFlex or Rhino as chosen in Initialize; SkipVirtual is derived from it.
        /// </summary>
        public DBManagerVersion DBMgrVersion
        {
            get
            {
                return m_DBMgrVersion;
            }
        }
    }
}

/*
 * Keeps one module's communication configuration for a project resource and connects that
 * configuration to the device. The configuration is loaded from and saved to XML inside the
 * resource folder, and compiled into a binary image with a size and CRC header under a "To
 * Download" folder. The class also hosts two tool windows, one for editing the configuration and
 * one for online status. Over an ECIP target connection it reads and clears diagnostic counters,
 * sets the module clock, handles session security, and lists, deletes and uploads files on the
 * module's SD card. OpenOnlineStatus must connect first, because every device call dereferences
 * the shared target without checking it. Save and import notifications go through static events
 * that every instance shares.
 */
namespace ixmeRex.IXMS
{
    using EnvDTE;
    using EnvDTE80;
    using global::ZalveLia.Acf.Control;
    using global::ZalveLia.Acf.Core.Authoring;
    using global::ZalveLia.Acf.VsxBase.Utility;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using ixmeRex.Common;
    using ixmeRex.DNP3;
    using ixmeRex.DNP3Config;
    using ixmeRex.EnronModbusIXMS;
    using ixmeRex.ZalveLia;
    using ixmeRex.Utility;
    using telvoTor.Utility;
    using ixmeRex.WorkBench;
    using telvoTor.ECIP;
    using telvoTor.ECIP.CIP;

    /// <summary>
    /// One instance serves one project resource and owns that resource's configuration object, its
    /// two tool windows and its device connection.
    /// </summary>
    public class IXMSDevice
    {
        /// <summary>
        /// Subscribers receive the resource whose configuration was just written to disk.
        /// </summary>
        public delegate void ConfigurationSavedCallbackType(IAcfResource rsx);

        /// <summary>
        /// Static, so one delegate chain is shared by every device instance: a handler added once
        /// hears saves from all of them.
        /// </summary>
        private static ConfigurationSavedCallbackType ConfigurationSavedCallback;
        /// <summary>
        /// Each statistics property holds the object built by the latest read that got a reply. It
        /// is null until the first such read. A failed exchange leaves the previous object in
        /// place. A reply that then fails to decode still replaces it.
        /// </summary>
        public IXMSTCPStats IXMSTCPStats { get => iXMSTCPStats; set => iXMSTCPStats = value; }
        public IXMSRTUStats IXMSRTUStats { get => iXMSRTUStats; set => iXMSRTUStats = value; }
        public IXMSMasterStats IXMSMasterStats { get => iXMSMasterStats; set => iXMSMasterStats = value; }
        public IXMSSystemTime IXMSSysTimeCur { get => iXMSSystemTimeCur; set => iXMSSystemTimeCur = value; }
        public RS485MasterStatistics RS485MasterStatistics { get => rS485MasterStatistics; set => rS485MasterStatistics = value; }
        /// <summary>
        /// The backing field keeps its own spelling; both the property and the field refer to the
        /// RS485 slave statistics.
        /// </summary>
        public RS485SlaveStatistics RS485SlaveStatistics { get => rS483SlaveStatistics; set => rS483SlaveStatistics = value; }
        public RS232Statistics RS232Statistics { get => rS232Statistics; set => rS232Statistics = value; }
        public EthernetStatistics EthernetStatistics { get => ethernetStatistics; set => ethernetStatistics = value; }
        public IXMSSerialPortStats IXMSConduitStats { get => iXMSConduitStats; set => iXMSConduitStats = value; }
        public IXMSGeneralObjectStatus IXMSGeneralObjectStatus { get => iXMSGeneralObjectStatus; set => iXMSGeneralObjectStatus = value; }
        public IXMSENIPObjectCIPStats IXMSENIPObjectCIPStats { get => iXMSENIPObjectCIPStats; set => iXMSENIPObjectCIPStats = value; }
        public IXMSDNP3OutstationStats IXMSDNP3OutstationStats { get => iXMSDNP3OutstationStats; set => iXMSDNP3OutstationStats = value; }
        public IXMSEnronSlaveStats IXMSEnronSlaveStats { get => iXMSEnronSlaveStats; set => iXMSEnronSlaveStats = value; }
        public IXMSModbusSlaveStats IXMSModbusSlaveStats { get => iXMSModbusSlaveStats; set => iXMSModbusSlaveStats = value; }
        public IXMSSDCardStats SDCardStats { get => sDCardStats; set => sDCardStats = value; }
        public IXMSSDFileList SDFileList { get => sDFileList; set => sDFileList = value; }
        public IXMSDeviceStats DevicePowerStats { get => devicePowerStats; set => devicePowerStats = value; }
        /// <summary>
        /// Has no setter; BuildTagList is the only code that replaces it.
        /// </summary>
        public ZalveLiaTagSet ZalveLiaTagSet { get => zalveLiaTagSet;}

        /// <summary>
        /// The add and remove accessors write to the static delegate, so subscriptions are
        /// class-wide. A handler that is never removed keeps being called for every instance.
        /// </summary>
        public static event ConfigurationSavedCallbackType ConfigurationSaved
        {
            add
            {
                ConfigurationSavedCallback += value;
            }
            remove
            {
                ConfigurationSavedCallback -= value; ;
            }
        }

        /// <summary>
        /// SaveConfiguration calls this after the XML is written. Handlers run synchronously inside
        /// SaveConfiguration's try block, so an exception from a handler makes the save report
        /// failure even though the file was already written.
        /// </summary>
        protected virtual void OnConfigurationSavedCompleted(IAcfResource rsx)
        {
            if (ConfigurationSavedCallback != null)
            {
                ConfigurationSavedCallback(rsx);
            }
        }
        //---------------------------------------------------------------
        public delegate void ProjectImportedCallbackType(IAcfResource rsx);

        /// <summary>
        /// A static chain shared by all instances, like the save notification.
        /// </summary>
        private static ProjectImportedCallbackType ProjectImportedCallback;

        /// <summary>
        /// Subscription works the same way as ConfigurationSaved: the accessors add to and remove
        /// from the class-wide delegate.
        /// </summary>
        public static event ProjectImportedCallbackType ProjectImported
        {
            add
            {
                ProjectImportedCallback += value;
            }

            remove
            {
                ProjectImportedCallback -= value;
            }
        }

        /// <summary>
        /// Public, so code outside the class raises the import notification. Handlers run
        /// synchronously, and any exception reaches the caller.
        /// </summary>
        public void OnProjectImportedDone(IAcfResource rsx)
        {
            if (ProjectImportedCallback != null)
            {
                ProjectImportedCallback(rsx);
            }
        }

        /// <summary>
        /// SD card instance numbers. ReadSDCardStats and ReadSDFileList pass the literals 1 and 2,
        /// which equal these values.
        /// </summary>
        enum DiagSDCardObjInstances
        {
            SDCardObjectInst_cardStatus = 1,   //! Instance attribute 1
            SDCardObjectInst_fileList = 2,  //! Instance attribute 2
        };

        /// <summary>
        /// Instance numbers under the Diag_GenericObjects class. The statistics, clock and security
        /// calls below cast these values into the CIP instance argument.
        /// </summary>
        enum DiagGeneralObjInstances
        {
            GenStatsObjInst_RS485M = 1,   //! Instance attribute 1
            GenStatsObjInst_RS485S = 2,  //! Instance attribute 2
            GenStatsObjInst_RS232 = 3,  //! Instance attribute 3
            GenStatsObjInst_ETH = 4,  //! Instance attribute 4
            GenStatsObjInst_Time = 5,  //! Instance attribute 5
            GenStatsObjInst_Security = 6  //! Instance attribute 6
        };

        /// <summary>
        /// Attribute ids within a generic-object instance. The clear requests send
        /// GenStatsObjAttr_All (0) as the attribute.
        /// </summary>
        enum DiagGeneralObjAttributes
        {
            GenStatsObjAttr_All = 0,       //! get all attribute service
            GenStatsObjAttr_RxBytes = 1,       //! Instance attribute
            GenStatsObjAttr_TxBytes = 2,       //! Instance attribute
            GenStatsObjAttr_BuffRsts = 3,       //! Instance attribute
            GenStatsObjAttr_RxPktsMod = 4,       //! Instance attribute
            GenStatsObjAttr_TxPktsMod = 5,       //! Instance attribute
            GenStatsObjAttr_ProtDisMod = 6,       //! Instance attribute
            GenStatsObjAttr_RxPktsEnr = 7,       //! Instance attribute
            GenStatsObjAttr_TxPktsEnr = 8,       //! Instance attribute
            GenStatsObjAttr_ProtDisEnr = 9,       //! Instance attribute
            GenStatsObjAttr_RxPktsDnp3 = 10, 	   //! Instance attribute
            GenStatsObjAttr_TxPktsDnp3 = 11, 	   //! Instance attribute
            GenStatsObjAttr_ProtDisDnp3 = 12,      //! Instance attribute
            GenStatsObjAttr_CrcInvDnp3 = 13,       //! Instance attribute
            GenStatsObjAttr_RxPktsUdpB = 14, 	   //! Instance attribute
            GenStatsObjAttr_TxPktsUdpB = 15 	   //! Instance attribute
        };

        /// <summary>
        /// Instance numbers under Diag_SerialSlaves. The read and clear methods pass literals that
        /// match them: RTU 1, TCP 2, Enron 3, Modbus 4 and master 5.
        /// </summary>
        enum DiagModAndEnrObjInstances
        {
            ModAndEnronObjInst_RTU = 1,         //! Instance attribute 1
            ModAndEnronObjInst_TCP = 2,        //! Instance attribute 2
            ModAndEnronObjInst_ENRON = 3,       //! Instance attribute 3
            ModAndEnronObjInst_MODBUS = 4,      //! Instance attribute 4
            ModAndEnronObjInst_MASTER = 5       //! Instance attribute 5
        };

        /// <summary>
        /// Attribute ids inside the serial-slave instances. Only Attr_EnronEventIndex is cast into
        /// a request, by ResetEnronEventIndex.
        /// </summary>
        enum DiagModAndEnrObjAttributes
        {
            //Modbus stats
            Attr_DB_MismatchCnt = 1,           //! Instance attribute
            Attr_NODE_MismatchCnt = 2,          //! Instance attribute
            Attr_PktCount_RX_Cnt = 3,          //! Instance attribute
            Attr_PktCount_TX_Cnt = 4,          //! Instance attribute
            Attr_UnitDisabledCnt = 5,          //! Instance attribute
            Attr_MapItemNotFoundCnt = 6,          //! Instance attribute
            Attr_IllegalFunctionCnt = 7,          //! Instance attribute
            Attr_TooManyBitsReqCnt = 8,          //! Instance attribute
            Attr_InvalTagAddrCnt = 9,         //! Instance attribute
            //Enron
            Attr_EnronEventIndex=10
        };

        /// <summary>
        /// GetConfigFileName joins this to fullPath, so the XML lives inside the resource folder.
        /// </summary>
        private const string configFileName = @"IXMSConfiguration.xms";
        /// <summary>
        /// CompileConfig places this name inside the "To Download" folder that GetDownloadPath
        /// derives.
        /// </summary>
        private const string downloadFileName = @"TELVOTOR.cfg";
        //----------------------------------------------------------
        private IXMSConfig config = null;
        private DTE2 dTE2Application = null;
        private AddIn addInInst = null;
        private string isaGUID = null;
        private IAcfResource resource = null;
        private string fullPath = null;
        /// <summary>
        /// OpenOnlineStatus sets this each time it runs, and ConnectToDevice copies it into the
        /// target before every connect.
        /// </summary>
        private string iPAddress = null;

        /// <summary>
        /// Each window is created once, on first open, and its field is never cleared afterwards.
        /// Later opens re-show the same window and user control.
        /// </summary>
        Window iXMSConfigWindow = null;
        IXMSConfigurationUC iXMSConfigurationUC = null;
        /// <summary>
        /// Each GUID is generated per instance in the constructor, so two devices never share a
        /// tool window identity.
        /// </summary>
        string iXMSConfigWindowGUID = null;
        Window iXMSStatusWindow = null;
        IXMSStatusUC iXMSStatus = null;
        string iXMSStatusWindowGUID = null;
        //----------------------------
        bool dirty = false;
        /// <summary>
        /// Created on the first connect and reused after that. Every Read, Clear, Set and file
        /// method dereferences it directly, so a connect through OpenOnlineStatus has to come
        /// first.
        /// </summary>
        telvoTor.ECIP.Target target = null;
        /// <summary>
        /// Holds the outcome of the last connect attempt. LostConnection and GoOffline set it back
        /// to false.
        /// </summary>
        bool online = false;

        IXMSSystemTime iXMSSystemTimeCur = null;
        IXMSGeneralObjectStatus iXMSGeneralObjectStatus = null;
        IXMSENIPObjectCIPStats iXMSENIPObjectCIPStats = null;
        IXMSDNP3OutstationStats iXMSDNP3OutstationStats = null;
        IXMSEnronSlaveStats iXMSEnronSlaveStats = null;
        IXMSModbusSlaveStats iXMSModbusSlaveStats = null;
        RS485MasterStatistics rS485MasterStatistics = null;
        RS485SlaveStatistics rS483SlaveStatistics = null;
        RS232Statistics rS232Statistics = null;
        EthernetStatistics ethernetStatistics = null;
        IXMSTCPStats iXMSTCPStats = null;
        IXMSRTUStats iXMSRTUStats = null;
        IXMSMasterStats iXMSMasterStats = null;
        IXMSSerialPortStats iXMSConduitStats = null;
        IXMSSDCardStats sDCardStats = null;
        IXMSSDFileList sDFileList = null;
        IXMSDeviceStats devicePowerStats = null;
        /// <summary>
        /// Loaded once by LoadDNP3Definition and handed to the configuration window and to the
        /// configuration encoder.
        /// </summary>
        DNP3Definitions dNP3Definitions = null;
        /// <summary>
        /// Set in the constructor and used only to seed the Attic transform in
        /// DownloadDNP3OutstationKey.
        /// </summary>
        private uint signOnSeed;
        ZalveLiaTagSet zalveLiaTagSet = null;

        /// <summary>
        /// Counts LostConnection calls made while the TCP link is down. A reconnect is attempted
        /// only after this passes 20. A successful poll does not touch it, so a leftover count
        /// carries into the next outage.
        /// </summary>
        uint reconnectDelay = 0;

        //---------------------
        public string FullPath { get => fullPath; set => fullPath = value; }
        public IAcfResource Resource { get => resource; set => resource = value; }
        public bool Dirty { get => dirty; set => dirty = value; }
        public bool Online { get => online; }
        public DNP3Definitions DNP3Definitions { get => dNP3Definitions; }


        //-------------------------------------------------------------------------
        public IXMSDevice(DTE2 mapDTE2Application, AddIn mapAddInInst, string guid, IAcfResource mapResource, string mapFullPath)
        {
            dTE2Application = mapDTE2Application;
            addInInst = mapAddInInst;
            isaGUID = guid;
            resource = mapResource;
            fullPath = mapFullPath;
            //--------------------
            signOnSeed = 3307934010;
            // Guid.ToString() gives the bare "D" format, so braces are added to form the
            // registry-style string that CreateWindow receives.
            iXMSConfigWindowGUID = "{" + Guid.NewGuid().ToString() + "}";
            iXMSStatusWindowGUID = "{" + Guid.NewGuid().ToString() + "}";

        }

        //-------------------------------------------------------------------------
        public void DirtyProject()
        {
            dirty = true;
            if (resource == null)
                return;
            //This bit of craziness needed for ZalveLia project to pick up resource has been changed!
            string originalComment = "";
            if (!String.IsNullOrEmpty(resource.Comment))
            {
                originalComment = resource.Comment;
            }

            // Assigning a changed value and then the original makes two real writes to Comment, so
            // any change handling on the resource runs while its final text stays the same. For
            // example, "X" becomes "XA" and then "X" again. A null comment becomes "A" and then
            // the empty string.
            resource.Comment = originalComment + "A";
            resource.Comment = originalComment;

        }

        //-------------------------------------------------------------------------
        public bool OpenConfiguration(bool fromload)
        {
            if (resource == null)
                return false;
            VsOutput.PrintToOutputWindow("OpenConfiguration for Resource:" + resource.FullName, "ixmeRex");


            // A failed load is only logged here, so the window can be created with null
            // definitions.
            LoadDNP3Definition();
            // The load is skipped when a config is already in memory, so opening again keeps
            // unsaved edits rather than rereading the file.
            if (config == null)
            {
                LoadConfiguration();
            }

            if (config == null)
            {
                // Create New Default Config
                VsOutput.PrintToOutputWindow("OpenConfiguration : No Config found - Creating New Config", "ixmeRex");
                config = new IXMSConfig();
            }

            OpenIXMSConfigForm();
            if (fromload)
            {
                // This runs the form's accept path right after RefreshFormFromConfig, so the
                // config passes through the form once before the window is closed.
                iXMSConfigurationUC.AcceptEdits();
                CloseConfigurationForm();
            }
            return true;
        }

        //-------------------------------------------------------------------------
        public bool OpenOnlineStatus()
        {
            if (config == null)
            {
                LoadConfiguration();
                if (config == null)
                {
                    VsOutput.PrintToOutputWindow("iXMSDevice:OpenOnlineStatus - Unable to load config.", "ixmeRex");
                    return false;
                }
            }

            // The address is read from the resource on every call, so a changed address is picked
            // up the next time status is opened.
            iPAddress = WorkbenchFunctions.GetIXMSIPAddress(resource);

            VsOutput.PrintToOutputWindow("iXMSDevice:OpenOnlineStatus Extracted IPAddress: " + iPAddress, "ixmeRex");
            if (!GoOnline())
            {
                VsOutput.PrintToOutputWindow("iXMSDevice:OpenOnlineStatus - Unable to go online.", "ixmeRex");
            }
            OpenIXMSOnlineStatusForm();
            return true;
        }
        //-------------------------------------------------------------------------
        public void CloseAllForms()
        {
            CloseConfigurationForm();
            CloseOnlineStatusForm();
        }
        //-------------------------------------------------------------------------
        private void OpenIXMSConfigForm()
        {
            try
            {
                if (iXMSConfigWindow == null)
                {
                    iXMSConfigWindow = AddinUtility.CreateWindow(addInInst, (Windows2)dTE2Application.Windows, typeof(IXMSConfigurationUC), iXMSConfigWindowGUID, "iXMS Communication Configuration", out iXMSConfigurationUC);
                    // The control is given its parent window and data before initialisation,
                    // because the two form calls that follow read them.
                    iXMSConfigurationUC.ParentWindow = iXMSConfigWindow;
                    iXMSConfigurationUC.Config = config;
                    iXMSConfigurationUC.IXMSDevice = this;
                    iXMSConfigurationUC.DNP3Definitions = dNP3Definitions;
                    iXMSConfigurationUC.InitializeFormControls();
                    iXMSConfigurationUC.RefreshFormFromConfig();
                    iXMSConfigWindow.Visible = true;
                    iXMSConfigWindow.IsFloating = false;
                    iXMSConfigWindow.Linkable = false;
                }
                // Right after creation the window is already visible, so this branch runs only on
                // later opens. It reloads the form from the config object, replacing whatever the
                // form last showed.
                if (!iXMSConfigWindow.Visible)
                {
                    iXMSConfigurationUC.RefreshFormFromConfig();
                    iXMSConfigWindow.IsFloating = false;
                    iXMSConfigWindow.Linkable = false;
                    iXMSConfigWindow.Visible = true;
                }
            }
            catch (ArgumentNullException ex)
            {
                VsOutput.PrintToOutputWindow("OpenIXMSConfigForm Error " + ex.Message, "ixmeRex");
            }

        }
        //-------------------------------------------------------------------------
        private void OpenIXMSOnlineStatusForm()
        {
            try
            {
                if (iXMSStatusWindow == null)
                {
                    iXMSStatusWindow = AddinUtility.CreateWindow(addInInst, (Windows2)dTE2Application.Windows, typeof(IXMSStatusUC), iXMSStatusWindowGUID, "iXMS Communication Status", out iXMSStatus);
                    
                    iXMSStatus.ParentWindow = iXMSStatusWindow;
                    iXMSStatus.Config = config;
                    iXMSStatus.IXMSDevice = this;
                    iXMSStatus.InitializeFormControls();
                }

                if (!iXMSStatusWindow.Visible)
                {
                    iXMSStatusWindow.IsFloating = false;
                    iXMSStatusWindow.Linkable = false;
                    iXMSStatusWindow.Visible = true;
                    iXMSStatus.InitializeFormControls();
                }

            }
            catch (ArgumentNullException ex)
            {
                VsOutput.PrintToOutputWindow("OpenIXMSOnlineStatusForm Error " + ex.Message, "ixmeRex");
            }

        }
        //-------------------------------------------------------------------------
        private void CloseConfigurationForm()
        {
            try
            {
                if (iXMSConfigWindow == null)
                {
                    return;
                }
                iXMSConfigWindow.Close(vsSaveChanges.vsSaveChangesNo);
            }
            catch
            {
            }
        }
        //-------------------------------------------------------------------------
        private void CloseOnlineStatusForm()
        {
            try
            {
                if (iXMSStatusWindow == null)
                {
                    return;
                }
                iXMSStatusWindow.Close(vsSaveChanges.vsSaveChangesNo);
            }
            catch
            {
            }
        }
        //-------------------------------------------------------------------------
        private bool LoadDNP3Definition()
        {
            if (dNP3Definitions != null)
                return true;
            try
            {
                // The file is located relative to the host application's startup folder, not the
                // project: <startup>\PackagesToLoad\DNP3Definition.xml.
                String projFilePath = Application.StartupPath;
                string defFile = projFilePath + @"\PackagesToLoad\DNP3Definition.xml";
                XmlSerializer deserializer = new XmlSerializer(typeof(DNP3Definitions));
                FileStream fs = new FileStream(defFile, FileMode.Open, FileAccess.Read, FileShare.Read);
                DNP3Definitions extr = (DNP3Definitions)deserializer.Deserialize(fs);
                fs.Close();
                dNP3Definitions = extr;
                return (dNP3Definitions != null);
            }
            catch (Exception ex)
            {
                string exceptionMessage = ex.Message;
                VsOutput.PrintToOutputWindow("Unable to load DNP3 Definition file. (" + exceptionMessage + ")", "ixmeRex");
            }
            return false;
        }
        //-------------------------------------------------------------------------
        private bool GoOnline()
        {
            if (!ConnectToDevice())
            {
                VsOutput.PrintToOutputWindow("iXMSDevice:GoOnline -  Failed to go online with path : " + iPAddress, "ixmeRex");
                return false;
            }
            return true;
        }
        //-------------------------------------------------------------------------
        public bool LostConnection()
        {
            bool response = true;
            if (target != null)
            {
                if (!target.TCPConnected)
                {
                    online = false;
                    if (reconnectDelay++ > 20)
                    {
                        response = !ConnectToDevice();
                        reconnectDelay = 0;
                    }
                    return response;
                }
            }
            return false;
        }

        //-------------------------------------------------------------------------
        public void GoOffline()
        {
            online = false;
            if (target != null)
            {
                target.Disconnect();
            }

        }
        //-------------------------------------------------------------------------
        private bool ConnectToDevice()
        {
            online = false;
            if (target == null)
            {
                target = new telvoTor.ECIP.Target();
                target.IPAddress = iPAddress;
            }

            target.IPAddress = iPAddress;
            if (!target.Connect())
            {
                VsOutput.PrintToOutputWindow(" Target unreachable at " + target.IPAddress);
            }
            if (target.TCPConnected)
            {
                online = true;
                return online;
            }
            online = target.Connect();
            return online;
        }
        //******************************************************************
        public bool ReadModuleCurrentTime()
        {
            byte[] pRecvBuf = new byte[0];
            telvoTor.ECIP.CIP.CIPGeneralStatusCodes rspNum = telvoTor.ECIP.CIP.CIPGeneralStatusCodes.UNSPECIFIED_ERROR;

            bool result = target.GetAttributeAll((ushort)DiagClassID.Diag_GenericObjects, (ushort)DiagGeneralObjInstances.GenStatsObjInst_Time, ref pRecvBuf, ref rspNum);

            if (result == true)
            {
                IXMSSysTimeCur = new IXMSSystemTime();
                IXMSSysTimeCur.RawData = pRecvBuf;
                return IXMSSysTimeCur.Decode();
            }
            else
            {
                return false;
            }
        }
        //******************************************************************
        public bool SetModuleCurrentTime(DateTime newDateTime)
        {
            byte[] setMod = IXMSSysTimeCur.Encode(newDateTime);
            telvoTor.ECIP.CIP.CIPGeneralStatusCodes rspNum = telvoTor.ECIP.CIP.CIPGeneralStatusCodes.UNSPECIFIED_ERROR;

            // ToArray copies the encoded array before it is sent; the returned status code is not
            // examined.
            return target.SetAttributeSingle((ushort)DiagClassID.Diag_GenericObjects,
                (ushort)DiagGeneralObjInstances.GenStatsObjInst_Time, 0, setMod.ToArray(), ref rspNum);
        }
        //******************************************************************
        public bool ReadRS485MasterStatistics()
        {
            byte[] pRecvBuf = new byte[0];
            telvoTor.ECIP.CIP.CIPGeneralStatusCodes rspNum = telvoTor.ECIP.CIP.CIPGeneralStatusCodes.UNSPECIFIED_ERROR;

            bool result = target.GetAttributeAll((ushort)DiagClassID.Diag_GenericObjects, (ushort)DiagGeneralObjInstances.GenStatsObjInst_RS485M, ref pRecvBuf, ref rspNum);

            if (result == true)
            {
                RS485MasterStatistics = new RS485MasterStatistics();
                RS485MasterStatistics.RawData = pRecvBuf;
                return RS485MasterStatistics.Decode();
            }
            else
            {
                return false;
            }
        }
        //******************************************************************
        public bool ClearRS485MasterCounter()
        {
            byte[] setMod = new byte[0];
            byte[] recBuffer = new byte[0];
            telvoTor.ECIP.CIP.CIPGeneralStatusCodes rspNum = telvoTor.ECIP.CIP.CIPGeneralStatusCodes.UNSPECIFIED_ERROR;

            return target.CustomExchange((byte)0x69, (ushort)DiagClassID.Diag_GenericObjects,
                     (ushort)DiagGeneralObjInstances.GenStatsObjInst_RS485M, (ushort)DiagGeneralObjAttributes.GenStatsObjAttr_All, setMod, ref recBuffer, ref rspNum);
        }



        //******************************************************************
        public bool ReadRS485SlaveStatistics()
        {
            byte[] pRecvBuf = new byte[0];
            telvoTor.ECIP.CIP.CIPGeneralStatusCodes rspNum = telvoTor.ECIP.CIP.CIPGeneralStatusCodes.UNSPECIFIED_ERROR;

            bool result = target.GetAttributeAll((ushort)DiagClassID.Diag_GenericObjects, (ushort)DiagGeneralObjInstances.GenStatsObjInst_RS485S, ref pRecvBuf, ref rspNum);

            if (result == true)
            {
                RS485SlaveStatistics = new RS485SlaveStatistics();
                RS485SlaveStatistics.RawData = pRecvBuf;
                return RS485SlaveStatistics.Decode();
            }
            else
            {
                return false;
            }
        }
        //******************************************************************
        public bool ClearRS485SlaveCounter()
        {
            byte[] setMod = new byte[0];
            byte[] recBuffer = new byte[0];
            telvoTor.ECIP.CIP.CIPGeneralStatusCodes rspNum = telvoTor.ECIP.CIP.CIPGeneralStatusCodes.UNSPECIFIED_ERROR;

            return target.CustomExchange((byte)0x69, (ushort)DiagClassID.Diag_GenericObjects,
                     (ushort)DiagGeneralObjInstances.GenStatsObjInst_RS485S, (ushort)DiagGeneralObjAttributes.GenStatsObjAttr_All, setMod, ref recBuffer, ref rspNum);
        }

        //******************************************************************
        public bool ReadRS232Statistics()
        {
            byte[] pRecvBuf = new byte[0];
            telvoTor.ECIP.CIP.CIPGeneralStatusCodes rspNum = telvoTor.ECIP.CIP.CIPGeneralStatusCodes.UNSPECIFIED_ERROR;

            bool result = target.GetAttributeAll((ushort)DiagClassID.Diag_GenericObjects, (ushort)DiagGeneralObjInstances.GenStatsObjInst_RS232, ref pRecvBuf, ref rspNum);

            if (result == true)
            {
                RS232Statistics = new RS232Statistics();
                RS232Statistics.RawData = pRecvBuf;
                return RS232Statistics.Decode();
            }
            else
            {
                return false;
            }
        }
        //******************************************************************
        public bool ClearRS232Counter()
        {
            byte[] setMod = new byte[0];
            byte[] recBuffer = new byte[0];
            telvoTor.ECIP.CIP.CIPGeneralStatusCodes rspNum = telvoTor.ECIP.CIP.CIPGeneralStatusCodes.UNSPECIFIED_ERROR;

            return target.CustomExchange((byte)0x69, (ushort)DiagClassID.Diag_GenericObjects,
                     (ushort)DiagGeneralObjInstances.GenStatsObjInst_RS232, (ushort)DiagGeneralObjAttributes.GenStatsObjAttr_All, setMod, ref recBuffer, ref rspNum);
        }
        //******************************************************************
        public bool ReadEthernetStatistics()
        {
            byte[] pRecvBuf = new byte[0];
            telvoTor.ECIP.CIP.CIPGeneralStatusCodes rspNum = telvoTor.ECIP.CIP.CIPGeneralStatusCodes.UNSPECIFIED_ERROR;

            bool result = target.GetAttributeAll((ushort)DiagClassID.Diag_GenericObjects, (ushort)DiagGeneralObjInstances.GenStatsObjInst_ETH, ref pRecvBuf, ref rspNum);

            if (result == true)
            {
                EthernetStatistics = new EthernetStatistics();
                EthernetStatistics.RawData = pRecvBuf;
                return EthernetStatistics.Decode();
            }
            else
            {
                return false;
            }
        }
        //******************************************************************
        public bool ClearEthernetCounter()
        {
            byte[] setMod = new byte[0];
            byte[] recBuffer = new byte[0];
            telvoTor.ECIP.CIP.CIPGeneralStatusCodes rspNum = telvoTor.ECIP.CIP.CIPGeneralStatusCodes.UNSPECIFIED_ERROR;


            return target.CustomExchange((byte)0x69, (ushort)DiagClassID.Diag_GenericObjects,
                     (ushort)DiagGeneralObjInstances.GenStatsObjInst_ETH, (ushort)DiagGeneralObjAttributes.GenStatsObjAttr_All, setMod, ref recBuffer, ref rspNum);
        }

        //******************************************************************
        public bool ReadENIPCIPStats()
        {
            byte[] pRecvBuf = new byte[0];
            telvoTor.ECIP.CIP.CIPGeneralStatusCodes rspNum = telvoTor.ECIP.CIP.CIPGeneralStatusCodes.UNSPECIFIED_ERROR;

            bool result = target.GetAttributeSingle((ushort)DiagClassID.Diag_CIP, 1, 1, ref pRecvBuf, ref rspNum);

            if (result == true)
            {
                iXMSENIPObjectCIPStats = new IXMSENIPObjectCIPStats();
                iXMSENIPObjectCIPStats.RawData = pRecvBuf;
                return iXMSENIPObjectCIPStats.Decode();
            }
            else
            {
                return false;
            }
        }
        //******************************************************************
        public bool ClearENIPCIPStats()
        {
            byte[] setMod = new byte[0];
            byte[] recBuffer = new byte[0];
            telvoTor.ECIP.CIP.CIPGeneralStatusCodes rspNum = telvoTor.ECIP.CIP.CIPGeneralStatusCodes.UNSPECIFIED_ERROR;

            // Clears the same instance and attribute that ReadENIPCIPStats reads, instead of using
            // attribute 0.
            return target.CustomExchange((byte)0x69, (ushort)DiagClassID.Diag_CIP, 1, 1, setMod, ref recBuffer, ref rspNum);
        }

        //******************************************************************
        public bool ReadDNP3OutstationStats()
        {
            byte[] pRecvBuf = new byte[0];
            telvoTor.ECIP.CIP.CIPGeneralStatusCodes rspNum = telvoTor.ECIP.CIP.CIPGeneralStatusCodes.UNSPECIFIED_ERROR;

            bool result = target.GetAttributeSingle((ushort)DiagClassID.Diag_DNP3, 1, 1, ref pRecvBuf, ref rspNum);

            if (result == true)
            {
                iXMSDNP3OutstationStats = new IXMSDNP3OutstationStats();
                iXMSDNP3OutstationStats.RawData = pRecvBuf;
                return iXMSDNP3OutstationStats.Decode();
            }
            else
            {
                return false;
            }
        }
        //******************************************************************
        public bool ClearDNP3OutstationStats()
        {
            byte[] setMod = new byte[0];
            byte[] recBuffer = new byte[0];
            telvoTor.ECIP.CIP.CIPGeneralStatusCodes rspNum = telvoTor.ECIP.CIP.CIPGeneralStatusCodes.UNSPECIFIED_ERROR;

            return target.CustomExchange((byte)0x69, (ushort)DiagClassID.Diag_DNP3, 1, 1, setMod, ref recBuffer, ref rspNum);
        }

        //******************************************************************
        public bool DownloadDNP3OutstationKey(byte[] rawKey)
        {
            int KeyProtectedMapping = 2;
            Attic attic = new Attic(signOnSeed);
            byte[] atticKey = attic.Forward(rawKey);
            telvoTor.ECIP.CIP.CIPGeneralStatusCodes rspNum = telvoTor.ECIP.CIP.CIPGeneralStatusCodes.UNSPECIFIED_ERROR;
            bool result1 = target.SetAttributeSingle((ushort)DiagClassID.Diag_DNP3, 1, (ushort)KeyProtectedMapping, atticKey, ref rspNum);
            if (!result1)
            {
                VsOutput.PrintToOutputWindow("iXMSDevice:Downloading Key Error - " +  rspNum.ToString(), "ixmeRex");
            }
            return result1;
        }

        //******************************************************************
        public bool ReadRTUStats()
        {
            byte[] pRecvBuf = new byte[0];
            telvoTor.ECIP.CIP.CIPGeneralStatusCodes rspNum = telvoTor.ECIP.CIP.CIPGeneralStatusCodes.UNSPECIFIED_ERROR;

            bool result = target.GetAttributeAll((ushort)DiagClassID.Diag_SerialSlaves, 1, ref pRecvBuf, ref rspNum);

            if (result == true)
            {
                IXMSRTUStats = new IXMSRTUStats();
                IXMSRTUStats.RawData = pRecvBuf;
                return IXMSRTUStats.Decode();
            }
            else
            {
                return false;
            }
        }
        //******************************************************************
        public bool ClearRTUStats()
        {
            byte[] setMod = new byte[0];
            byte[] recBuffer = new byte[0];
            telvoTor.ECIP.CIP.CIPGeneralStatusCodes rspNum = telvoTor.ECIP.CIP.CIPGeneralStatusCodes.UNSPECIFIED_ERROR;

            return target.CustomExchange((byte)0x69, (ushort)DiagClassID.Diag_SerialSlaves, 1, 0, setMod, ref recBuffer, ref rspNum);
        }
        //******************************************************************
        public bool ReadMasterStats()
        {
            byte[] pRecvBuf = new byte[0];
            telvoTor.ECIP.CIP.CIPGeneralStatusCodes rspNum = telvoTor.ECIP.CIP.CIPGeneralStatusCodes.UNSPECIFIED_ERROR;

            bool result = target.GetAttributeAll((ushort)DiagClassID.Diag_SerialSlaves, 5, ref pRecvBuf, ref rspNum);

            if (result == true)
            {
                IXMSMasterStats = new IXMSMasterStats();
                IXMSMasterStats.RawData = pRecvBuf;
                return IXMSMasterStats.Decode();
            }
            else
            {
                return false;
            }
        }
        //******************************************************************
        public bool ClearMasterStats()
        {
            byte[] setMod = new byte[0];
            byte[] recBuffer = new byte[0];
            telvoTor.ECIP.CIP.CIPGeneralStatusCodes rspNum = telvoTor.ECIP.CIP.CIPGeneralStatusCodes.UNSPECIFIED_ERROR;

            return target.CustomExchange((byte)0x69, (ushort)DiagClassID.Diag_SerialSlaves, 5, 0, setMod, ref recBuffer, ref rspNum);
        }

        //******************************************************************
        public bool ReadConduitStats()
        {
            byte[] pRecvBuf = new byte[0];
            telvoTor.ECIP.CIP.CIPGeneralStatusCodes rspNum = telvoTor.ECIP.CIP.CIPGeneralStatusCodes.UNSPECIFIED_ERROR;

            bool result = target.GetAttributeAll((ushort)DiagClassID.Diag_Conduit, 0, ref pRecvBuf, ref rspNum);

            if (result == true)
            {
                IXMSConduitStats = new IXMSSerialPortStats();
                IXMSConduitStats.RawData = pRecvBuf;
                return IXMSConduitStats.Decode();
            }
            else
            {
                return false;
            }
        }
        //******************************************************************
        public bool ClearConduitStats()
        {
            byte[] setMod = new byte[0];
            byte[] recBuffer = new byte[0];
            telvoTor.ECIP.CIP.CIPGeneralStatusCodes rspNum = telvoTor.ECIP.CIP.CIPGeneralStatusCodes.UNSPECIFIED_ERROR;

            return target.CustomExchange((byte)0x69, (ushort)DiagClassID.Diag_Conduit, 0, 0, setMod, ref recBuffer, ref rspNum);
        }

        //******************************************************************
        public bool ReadTCPStats()
        {
            byte[] pRecvBuf = new byte[0];
            telvoTor.ECIP.CIP.CIPGeneralStatusCodes rspNum = telvoTor.ECIP.CIP.CIPGeneralStatusCodes.UNSPECIFIED_ERROR;

            bool result = target.GetAttributeAll((ushort)DiagClassID.Diag_SerialSlaves, 2, ref pRecvBuf, ref rspNum);

            if (result == true)
            {
                IXMSTCPStats = new IXMSTCPStats();
                IXMSTCPStats.RawData = pRecvBuf;
                return IXMSTCPStats.Decode();
            }
            else
            {
                return false;
            }
        }
        //******************************************************************
        public bool ClearTCPStats()
        {
            byte[] setMod = new byte[0];
            byte[] recBuffer = new byte[0];
            telvoTor.ECIP.CIP.CIPGeneralStatusCodes rspNum = telvoTor.ECIP.CIP.CIPGeneralStatusCodes.UNSPECIFIED_ERROR;

            return target.CustomExchange((byte)0x69, (ushort)DiagClassID.Diag_SerialSlaves, 2, 0, setMod, ref recBuffer, ref rspNum);
        }

        //******************************************************************
        public bool ReadEnronSlaveStats()
        {
            byte[] pRecvBuf = new byte[0];
            telvoTor.ECIP.CIP.CIPGeneralStatusCodes rspNum = telvoTor.ECIP.CIP.CIPGeneralStatusCodes.UNSPECIFIED_ERROR;

            bool result = target.GetAttributeAll((ushort)DiagClassID.Diag_SerialSlaves, 3, ref pRecvBuf, ref rspNum);

            if (result == true)
            {
                iXMSEnronSlaveStats = new IXMSEnronSlaveStats();
                iXMSEnronSlaveStats.RawData = pRecvBuf;
                return iXMSEnronSlaveStats.Decode();
            }
            else
            {
                return false;
            }
        }
        //******************************************************************
        public bool ClearEnronSlaveStats()
        {
             byte[] setMod = new byte[0];
            byte[] recBuffer = new byte[0];
            telvoTor.ECIP.CIP.CIPGeneralStatusCodes rspNum = telvoTor.ECIP.CIP.CIPGeneralStatusCodes.UNSPECIFIED_ERROR;

            return target.CustomExchange((byte)0x69, (ushort)DiagClassID.Diag_SerialSlaves, 3, 0, setMod, ref recBuffer, ref rspNum);
        }
        //******************************************************************
        public bool ResetEnronEventIndex()
        {

            // This allocation is replaced by the BitConverter result before it is used.
            byte[] rawvalue = new byte[4];
            telvoTor.ECIP.CIP.CIPGeneralStatusCodes rspNum = telvoTor.ECIP.CIP.CIPGeneralStatusCodes.UNSPECIFIED_ERROR;
            UInt32 eventIndex = (UInt32)0;
            rawvalue = BitConverter.GetBytes(eventIndex);
            bool result = target.SetAttributeSingle((ushort)DiagClassID.Diag_SerialSlaves, 3,
                (ushort)DiagModAndEnrObjAttributes.Attr_EnronEventIndex,rawvalue, ref rspNum);

            return result;
        }


        //******************************************************************
        public bool ReadModbusSlaveStats()
        {
            byte[] pRecvBuf = new byte[0];
            telvoTor.ECIP.CIP.CIPGeneralStatusCodes rspNum = telvoTor.ECIP.CIP.CIPGeneralStatusCodes.UNSPECIFIED_ERROR;

            bool result = target.GetAttributeAll((ushort)DiagClassID.Diag_SerialSlaves, 4, ref pRecvBuf, ref rspNum);

            if (result == true)
            {
                IXMSModbusSlaveStats = new IXMSModbusSlaveStats();
                IXMSModbusSlaveStats.RawData = pRecvBuf;
                return IXMSModbusSlaveStats.Decode();
            }
            else
            {
                return false;
            }
        }
        //******************************************************************
        public bool ClearModbusSlaveStats()
        {
            byte[] setMod = new byte[0];
            byte[] recBuffer = new byte[0];
            telvoTor.ECIP.CIP.CIPGeneralStatusCodes rspNum = telvoTor.ECIP.CIP.CIPGeneralStatusCodes.UNSPECIFIED_ERROR;

            return target.CustomExchange((byte)0x69, (ushort)DiagClassID.Diag_SerialSlaves, 4, 0, setMod, ref recBuffer, ref rspNum);
        }

        //******************************************************************
        public bool ReadSDCardStats()
        {
            byte[] pRecvBuf = new byte[0];
            telvoTor.ECIP.CIP.CIPGeneralStatusCodes rspNum = telvoTor.ECIP.CIP.CIPGeneralStatusCodes.UNSPECIFIED_ERROR;

            bool result = target.GetAttributeAll((ushort)DiagClassID.Diag_SDCard, 1, ref pRecvBuf, ref rspNum);

            if( result == true)
            {
                SDCardStats = new IXMSSDCardStats();
                SDCardStats.RawData = pRecvBuf;
                return SDCardStats.Decode();
            }
            else
            {
                return false;
            }
        }
        //******************************************************************
        public bool ReadSDFileList()
        {
            byte[] pRecvBuf = new byte[0];
            telvoTor.ECIP.CIP.CIPGeneralStatusCodes rspNum = telvoTor.ECIP.CIP.CIPGeneralStatusCodes.UNSPECIFIED_ERROR;

            int fileRevision = SDFileList == null ? -1 : SDFileList.FileSysRevision;
            byte[] FsRev = BitConverter.GetBytes(fileRevision);

            bool result = target.CustomExchange((byte)0x01, (ushort)DiagClassID.Diag_SDCard, 2,
                     FsRev, ref pRecvBuf, ref rspNum);

            if (result == false)
            {
                return false;
            }
            if (Convert.ToBoolean(pRecvBuf[0]))
            {
                SDFileList = new IXMSSDFileList();
                SDFileList.FileSystemChanged = true;
                SDFileList.RawData = pRecvBuf;
            }
            else
            {
                SDFileList.FileSystemChanged = false;
            }
            return true;
        }
        //******************************************************************
        public bool FormatSDCard(ref byte[] response)
        {
            byte[] sndBuf = new byte[0];
            telvoTor.ECIP.CIP.CIPGeneralStatusCodes discardStatusCodes = telvoTor.ECIP.CIP.CIPGeneralStatusCodes.UNSPECIFIED_ERROR;


            bool result = target.CustomExchange((byte)0x6A, (UInt16)DiagClassID.Diag_SDCard, 1, 0, sndBuf, ref response, ref discardStatusCodes);

            return result;
        }
        //******************************************************************
        public FileDelRetCodes CIPDeleteFileFromDev(string source, ref int errCode)
        {
            byte[] pRecvBuf = new byte[0];
            telvoTor.ECIP.CIP.CIPGeneralStatusCodes discardStatusCodes = telvoTor.ECIP.CIP.CIPGeneralStatusCodes.UNSPECIFIED_ERROR;

            // ASCII encoding turns any character outside ASCII into '?', so such a name reaches
            // the device altered.
            if (target.CustomExchange((byte)0x10, (ushort)DiagClassID.Diag_FileObject, 0, 0x08, System.Text.Encoding.ASCII.GetBytes(source), ref pRecvBuf, ref discardStatusCodes) == false || Convert.ToBoolean(pRecvBuf[0]) == false)
            {
                return FileDelRetCodes.FL_DEL_RET_DynRefNotSet;
            }

            ushort fInst = BitConverter.ToUInt16(pRecvBuf, 1);
            if (CIP_DeleteFile(fInst, ref errCode))
            {
                return FileDelRetCodes.FL_DEL_RET_SUCCESS;
            }
            return FileDelRetCodes.FL_DEL_RET_FileError;
        }
        //******************************************************************
        public bool CIP_DeleteFile(ushort fInst, ref int errCode)
        {

            errCode = 0;
            byte[] pSendBuf = new byte[0];
            byte[] recvBuf = new byte[0];
            telvoTor.ECIP.CIP.CIPGeneralStatusCodes slave_status = telvoTor.ECIP.CIP.CIPGeneralStatusCodes.UNSPECIFIED_ERROR;
            ///*Send the command to the module then catch the result.
            bool success = target.CustomExchange((byte)0x51, (ushort)DiagClassID.Diag_FileObject
               , fInst, pSendBuf, ref recvBuf, ref slave_status);
            ///* The module may have refused the request for some reason - chceck and return */
            if (success == false)
            {
                if (recvBuf.Length >= 4)
                {
                    ushort nativeErrCode = BitConverter.ToUInt16(recvBuf, 0);
                    errCode = (int)nativeErrCode;
                }
                return false;

            }

            return true;
        }
        //******************************************************************
        public bool CIPUploadFileFromDev(string dest, string source, ref FileTxfrStatCls ret)
        {
            ret = new FileTxfrStatCls();
            DirectoryInfo dirInfo = Directory.GetParent(dest);
            if (!System.IO.Directory.Exists(dirInfo.FullName))
            {
                ret.StatusCode = FileTxfrRetCodes.FL_TXFR_RET_DstFlFailCreate;
                return false;
            }
            byte[] pRecvBuf = new byte[0];
            telvoTor.ECIP.CIP.CIPGeneralStatusCodes slave_status = telvoTor.ECIP.CIP.CIPGeneralStatusCodes.UNSPECIFIED_ERROR;
            ///*Request that the module enters upload mode, this is much like the same service as 
            ///* with deleting files. */
            bool success = target.CustomExchange((byte)0x10, (ushort)DiagClassID.Diag_FileObject, 0, 0x08, System.Text.Encoding.ASCII.GetBytes(source), ref pRecvBuf, ref slave_status);
            // Byte 0 is the accept flag. Bytes 1 and 2 carry the file instance that every later
            // request addresses.
            if (success == false || Convert.ToBoolean(pRecvBuf[0]) == false)
            {
                ret.StatusCode = FileTxfrRetCodes.FL_TXFR_RET_SrcFlFailInitiate;
                return false;
            }
            /// * The first byte is the success success code, the second is the file instance,
            /// * which will be used in our partial upload loop. */

            ushort fInst = BitConverter.ToUInt16(pRecvBuf, 1);
            /// * The CIP file object contains the properties for the file which is to be uploaded,
            /// * The file properties can be extracted from the device via the CIP_GetFileProps command
            // */
            FilePropertyFields fProps = new FilePropertyFields();
            bool ok = CIP_GetFileProps(fInst, ref fProps);
            if (ok == false)
            {
                ret.StatusCode = FileTxfrRetCodes.FL_TXFR_RET_SrcFlFailPptAcq;
                return false;
            }
            /// * The file is stored in RAM after an upload, the RAM is stored as a byte array */
            byte[] fileBuffer = new byte[0];
            // CIP_UploadFile sets its own failure status in ret, so none is set here.
            if (CIP_UploadFile(fInst, ref fProps, ref ret, ref fileBuffer) == false)
            {
                return false;
            }

            /// * Finally, store the file to disk */
            try
            {
                // FileMode.Create replaces any existing file. A failure while opening or writing
                // is reported with the same code as a missing folder.
                using (BinaryWriter writer = new BinaryWriter(File.Open(dest, FileMode.Create)))
                {
                    writer.Write(fileBuffer);
                }
            }
            catch
            {
                ret.StatusCode = FileTxfrRetCodes.FL_TXFR_RET_DstFlFailCreate;
                return false;
            }

            return true;
        }
        //******************************************************************
        public bool CIP_GetFileProps(ushort fInst, ref FilePropertyFields fProps)
        {
            /// * The file properties live in the file object in attributes 01 ->0B
            ///* Loop through each attribute, getting each successively */
            fProps = new FilePropertyFields();
            for (int i = 1; i < 12; i++)
            {
                byte[] pRecvBuf = new byte[0];
                telvoTor.ECIP.CIP.CIPGeneralStatusCodes slave_status = telvoTor.ECIP.CIP.CIPGeneralStatusCodes.UNSPECIFIED_ERROR;
                bool success = target.GetAttributeSingle((ushort)DiagClassID.Diag_FileObject, fInst, (ushort)i, ref pRecvBuf, ref slave_status);
                if (success == false)
                {
                    return false;
                }

                int offset;
                switch (i)
                {
                    case 1:
                        fProps.fState = pRecvBuf[0];
                        break;
                    case 2:
                        offset = 0;
                        // String attributes are parsed from offset 0 by the CIP string helpers;
                        // the advanced offset is not used afterwards.
                        fProps.fInstanceName = CipSTRINGI.GetFromByteArray(pRecvBuf, ref offset);
                        break;
                    case 3:
                        fProps.fFormatVersion = BitConverter.ToUInt16(pRecvBuf, 0);
                        break;
                    case 4:
                        offset = 0;
                        fProps.fName = CipSTRINGI.GetFromByteArray(pRecvBuf, ref offset);
                        break;
                    case 5:
                        offset = 0;
                        fProps.fRev = CipFileRev.GetFromByteArray(pRecvBuf, ref offset);
                        break;
                    case 6:
                        fProps.fSize = BitConverter.ToUInt32(pRecvBuf, 0);
                        break;
                    case 7:
                        fProps.fCheckSum = BitConverter.ToUInt16(pRecvBuf, 0);
                        break;
                    case 8:
                        fProps.fInvocationMethod = pRecvBuf[0];
                        break;
                    case 9:
                        fProps.fSaveParams = pRecvBuf[0];
                        break;
                    case 10:
                        fProps.fAccessRule = pRecvBuf[0];
                        break;
                    case 11:
                        fProps.fEncodingFormat = pRecvBuf[0];
                        break;
                    default:
                        break;
                }
            }
            return true;
        }

        //******************************************************************
        public bool CIP_UploadFile(ushort fInst, ref FilePropertyFields fProps, ref FileTxfrStatCls ret, ref byte[] fileBuffer)
        {

            byte transferSize = 255;
            byte[] pSendBuf = new byte[1] { transferSize };
            byte[] recvBuf = new byte[0];
            telvoTor.ECIP.CIP.CIPGeneralStatusCodes slave_status = telvoTor.ECIP.CIP.CIPGeneralStatusCodes.UNSPECIFIED_ERROR;

            bool success = target.CustomExchange((byte)0x4B, (ushort)DiagClassID.Diag_FileObject, fInst, pSendBuf, ref recvBuf, ref slave_status);
            if (success == false)
            {
                ret.StatusCode = FileTxfrRetCodes.FL_TXFR_RET_SrcFlFailInitiate;
                return false;
            }

            uint declaredFileSize = BitConverter.ToUInt32(recvBuf, 0);
            byte declaredPacketSize = recvBuf[4];

            // The size the device reports at start has to equal the size from the file properties.
            // Files above 1,000,000 bytes are rejected before any data moves.
            if (fProps.fSize != declaredFileSize)
            {
                ret.StatusCode = FileTxfrRetCodes.FL_TXFR_RET_SrcFlFailSizeMismatch;
                return false;
            }
            if (fProps.fSize > 1000000)
            {
                ret.StatusCode = FileTxfrRetCodes.FL_TXFR_RET_SrcFlFailSize;
                return false;
            }


            // The device's packet size takes precedence over the 255 that was requested.
            if (declaredPacketSize != transferSize)
            {
                transferSize = declaredPacketSize;
            }

            // This is a ceiling division. For a 600-byte file with 255-byte packets, 600 / 255
            // gives 2 with a remainder of 90, so 3 packets are requested.
            int packetTransferCount = (int)fProps.fSize / transferSize;
            packetTransferCount += (((int)fProps.fSize % transferSize) > 0) ? 1 : 0;

            List<byte> fileBuffList = new List<byte>();
            // A byte, so after 255 it wraps to 0. The echo check compares the wrapped value, which
            // the device's single echo byte also carries.
            byte packetNumber = 0;


            ret.BytesTransferRemain = fProps.fSize;
            ret.BytesTransferred = 0;
            ret.PacketsTransferRemain = (uint)packetTransferCount;
            ret.PacketsTransferred = 0;

            // Holds the running, unterminated checksum across packets; termination is applied only
            // to a local copy.
            ret.DynamicChecksum = 0;

            for (int i = 0; i < packetTransferCount; i++)
            {
                recvBuf = new byte[0];
                byte headerLength = 0;
                ushort checksumReceived = 0;

                slave_status = telvoTor.ECIP.CIP.CIPGeneralStatusCodes.UNSPECIFIED_ERROR;
                pSendBuf = new byte[1] { packetNumber };
                success = target.CustomExchange((byte)0x4F, (ushort)DiagClassID.Diag_FileObject, fInst, pSendBuf, ref recvBuf, ref slave_status);
                if (success == false)
                {
                    ret.StatusCode = FileTxfrRetCodes.FL_TXFR_RET_TxfrFailPartComms;
                    return false;
                }

                // Reply layout: byte 0 echoes the packet number, byte 1 gives the packet type, and
                // data starts at byte 2.
                byte packetNumberReceived = recvBuf[0];
                Cip_FilePktType packetSequenceCodeReceived = (Cip_FilePktType)recvBuf[1];
                if (packetNumberReceived != packetNumber)
                {
                    ret.StatusCode = FileTxfrRetCodes.FL_TXFR_RET_TxfrFailPartAbort;
                    return false;
                }

                switch (packetSequenceCodeReceived)
                {
                    // Only or last packets carry two extra checksum bytes at the end, counted here
                    // as headerLength. First and middle packets are all data after the two leading
                    // bytes.
                    case Cip_FilePktType.FL_PKT_TYPE_ONLY:
                    case Cip_FilePktType.FL_PKT_TYPE_LAST:
                        headerLength = 2;
                        break;
                    case Cip_FilePktType.FL_PKT_TYPE_ABORT:
                        ret.StatusCode = FileTxfrRetCodes.FL_TXFR_RET_TxfrFailPartAbort;
                        return false;
                    case Cip_FilePktType.FL_PKT_TYPE_FIRST:
                    case Cip_FilePktType.FL_PKT_TYPE_MID:
                        break;
                }



                // A reply has to hold at least one data byte beyond the leading two bytes and any
                // trailing checksum.
                if (recvBuf.Length <= (2 + headerLength))
                {
                    ret.StatusCode = FileTxfrRetCodes.FL_TXFR_RET_TxfrFailPartTooLittle;
                    return false;
                }
                // For the 90-byte tail of the 600-byte example, the last reply is 94 bytes: 2
                // leading, 90 data, 2 checksum. That gives recLength 90, with the checksum read at
                // offset 92.
                ushort recLength = (ushort)(recvBuf.Length - (2 + headerLength));
                fileBuffList.AddRange(recvBuf.Skip(2).Take(recLength).ToArray());



                // The checksum runs over the data bytes only, never over the packet number, type
                // or trailing checksum.
                ushort crc = ret.DynamicChecksum;
                CIP_FILE_OBJ.ChecksumUpdate(ref crc, recvBuf.Skip(2).Take(recLength).ToArray());
                ret.DynamicChecksum = crc;
                ret.BytesTransferred += recLength;
                ret.BytesTransferRemain -= recLength;
                ret.PacketsTransferRemain -= 1;
                ret.PacketsTransferred += 1;

                packetNumber++;
                if (packetSequenceCodeReceived == Cip_FilePktType.FL_PKT_TYPE_ONLY ||
                    packetSequenceCodeReceived == Cip_FilePktType.FL_PKT_TYPE_LAST)
                {
                    // ChecksumTerminate finishes only the local copy, so ret.DynamicChecksum keeps
                    // the running value.
                    checksumReceived = BitConverter.ToUInt16(recvBuf, recvBuf.Length - headerLength);
                    CIP_FILE_OBJ.ChecksumTerminate(ref crc);

                    if (crc != checksumReceived)
                    {
                        ret.StatusCode = FileTxfrRetCodes.FL_TXFR_RET_SrcFlFailAcqChecksum;
                        return false;
                    }
                }
            }
            fileBuffer = fileBuffList.ToArray();
            return true;
        }

        //******************************************************************
        public bool GetSecuritySettings(ref IXMSSessSec pSessSec)
        {
            byte[] pRecvBuf = new byte[0];
            telvoTor.ECIP.CIP.CIPGeneralStatusCodes rspNum = telvoTor.ECIP.CIP.CIPGeneralStatusCodes.UNSPECIFIED_ERROR;
            bool result = target.GetAttributeAll((ushort)DiagClassID.Diag_GenericObjects, (ushort)DiagGeneralObjInstances.GenStatsObjInst_Security, ref pRecvBuf, ref rspNum);

            if (result == true)
            {
                pSessSec = new IXMSSessSec();
                pSessSec.RawData = pRecvBuf;
                return pSessSec.Decode();
            }
            else
            {
                return false;
            }
        }

        //******************************************************************
        public bool SecureSessionWithPassword(byte[] password, ref byte[] response)
        {

            telvoTor.ECIP.CIP.CIPGeneralStatusCodes discardStatusCodes = telvoTor.ECIP.CIP.CIPGeneralStatusCodes.UNSPECIFIED_ERROR;
            bool result = target.CustomExchange((byte)0x6B, (ushort)DiagClassID.Diag_GenericObjects, (ushort)DiagGeneralObjInstances.GenStatsObjInst_Security, 0, password, ref response, ref discardStatusCodes);
            return result;
        }



        //******************************************************************
        // ZalveLia Live Tag
        //******************************************************************


        //******************************************************************
        public bool BuildTagList()
        {

            List<ZalveLiaTag> tags = WorkbenchFunctions.GetResourceTagList(resource);
            zalveLiaTagSet = new ZalveLiaTagSet();
            zalveLiaTagSet.Tags = tags;
            return (tags != null);
        }
        //******************************************************************
        // Config
        //******************************************************************
        //------------------------------------------------------------
        public bool CompileConfig(IsaSymbolFile isaSymbolFile)
        {
            if (config == null)
            {
                LoadConfiguration();
            }
            if (config == null)
            {
                // Create New Default Config
                VsOutput.PrintToOutputWindow("CompileConfig : No Config found - Creating New Config", "ixmeRex");
                config = new IXMSConfig();
            }
            LoadDNP3Definition();

            // isaSymbolFile is dereferenced here, before encoding, so a null argument fails at
            // this point.
            VsOutput.PrintToOutputWindow("iXMSDevice:CompileConfig Signature = " + isaSymbolFile.Signature.ToString("X"), "ixmeRex");
            config.Encode(dNP3Definitions, isaSymbolFile);
            UInt16 crc = ArrayHelper.CalculateCRC16ofArray(config.RawData);
            UInt32 configSize = (UInt32)config.RawData.Length;

            byte[] writedata = new byte[configSize + 24];
            Buffer.BlockCopy(BitConverter.GetBytes(configSize), 0, writedata, 0, 4);
            Buffer.BlockCopy(BitConverter.GetBytes(crc), 0, writedata, 4, 2);
            Buffer.BlockCopy(config.RawData, 0, writedata, 24, config.RawData.Length);
            // The image goes to "<parent of fullPath>\To Download\TELVOTOR.cfg", not into the
            // resource folder that holds the XML.
            string fileName = GetDownloadPath() + @"\" + downloadFileName;
            return WriteConfigBinaryFile(fileName, writedata);
        }

        //------------------------------------------------------------
        private bool WriteConfigBinaryFile(string filename, byte[] data)
        {
            string dir = Directory.GetParent(filename).FullName;
            if (!System.IO.Directory.Exists(@dir))
            {
                System.IO.Directory.CreateDirectory(@dir);
            }


            try
            {
                System.IO.File.WriteAllBytes(filename, data);
                return true;
            }
            catch (Exception ex)
            {
                VsOutput.PrintToOutputWindow("iXMSDevice:WriteConfigBinaryFile to " + filename + " Failed. " + ex.Message, "ixmeRex");
                return false;
            }
        }

        //------------------------------------------------------------
        public void DebugLiveTags()
        {
            if (!BuildTagList())
            {
                VsOutput.PrintToOutputWindow("DebugLiveTags - Build Tags Failed. ", "ixmeRex");
            }
            if (zalveLiaTagSet == null)
            {
                VsOutput.PrintToOutputWindow("DebugLiveTags - Tag Set is null. ", "ixmeRex");
            }
            if (zalveLiaTagSet.Tags.Count == 0)
            {
                VsOutput.PrintToOutputWindow("DebugLiveTags - No tags Found. ", "ixmeRex");
            }
            VsOutput.PrintToOutputWindow("Debugging LIVE Tags", "ixmeRex");

            // The column widths here (40 for the path, 10 for dimension and type) match the
            // padding in DebugTagname, so the header lines up with the rows.
            string line = "Tagname".PadRight(40, ' ') +
                "|Dimension".PadRight(10, ' ') +
                "|Type".ToString().PadRight(10, ' ') +
                "|Size".ToString().PadRight(4, ' ') +
                "|Offset".ToString();
            VsOutput.PrintToOutputWindow(line, "ixmeRex");
            for (int i = 0; i < zalveLiaTagSet.Tags.Count; i++)
            {
                DebugTagname(zalveLiaTagSet.Tags[i]);
            }
            VsOutput.PrintToOutputWindow("  ...", "ixmeRex");
        }
        //------------------------------------------------------------
        private void DebugTagname(ZalveLiaTag tag)
        {
            string line = tag.Path.PadRight(40, ' ') + "|" +
               tag.DimensionString.PadRight(10, ' ') + "|" +
               tag.Type.ToString().PadRight(10, ' ') + "|" +
               tag.Size.ToString().PadRight(4, ' ') + "|" +
               tag.Offset.ToString();
            VsOutput.PrintToOutputWindow(line, "ixmeRex");
            if (tag.Members.Count > 0)
            {
                for (int i = 0; i < tag.Members.Count; i++)
                {
                    DebugTagname(tag.Members[i]);
                }
            }
        }
        //------------------------------------------------------------
        private bool ExportTags( List<IsaRawTag> rawTags)
        {
            IsaRawTagExport exportTag = new IsaRawTagExport();
            exportTag.RawTags = rawTags;
            try
            {
                string filename = fullPath + "\\" + "ExportRawTag.xml";
                XmlSerializer serializer = new XmlSerializer(typeof(IsaRawTagExport));
                TextWriter textWriter = new StreamWriter(filename);
                serializer.Serialize(textWriter, exportTag);
                textWriter.Close();
                return true;
            }
            catch (Exception ex)
            {
                VsOutput.PrintToOutputWindow("ExportTags Failed: " + ex.Message, "ixmeRex");
                return false;
            }


        }

        //------------------------------------------------------------
        public bool SaveConfiguration()
        {
            try
            {
                string configFilePath = GetConfigFileName();
                VsOutput.PrintToOutputWindow("Save Configuration to: " + configFilePath, "ixmeRex");
                XmlSerializer serializer = new XmlSerializer(typeof(IXMSConfig));
                TextWriter textWriter = new StreamWriter(configFilePath);
               serializer.Serialize(textWriter, config);
                textWriter.Close();
                OnConfigurationSavedCompleted(resource);
                return true;
            }
            catch (Exception ex)
            {
                VsOutput.PrintToOutputWindow("Save Configuration Failed: " + ex.Message, "ixmeRex");
                return false;
            }
        }

        //-------------------------------------------------------------------------
        public bool LoadConfiguration()
        {
            try
            {
                string configFilePath = GetConfigFileName();
                VsOutput.PrintToOutputWindow("Load Configuration from: " + configFilePath, "ixmeRex");

                XmlSerializer deserializer = new XmlSerializer(typeof(IXMSConfig));
                IXMSConfig extr;
                using (FileStream fs = new FileStream(configFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    extr = (IXMSConfig)deserializer.Deserialize(fs);
                }
                config = extr;

                return true;
            }
            catch (Exception ex)
            {
                VsOutput.PrintToOutputWindow("Load Configuration Failed: " + ex.Message, "ixmeRex");
                return false;
            }
        }

        //-------------------------------------------------------------------------
        public string GetProjectPath()
        {
            int pos = fullPath.LastIndexOf('\\');
            if (pos > 0)
            {
                string path = fullPath.Substring(0, pos); ;
                return path;
            }
            return "";

        }

        //-------------------------------------------------------------------------
        private string GetDownloadPath()
        {
            int pos = fullPath.LastIndexOf('\\');
            if (pos > 0)
            {
                string path = fullPath.Substring(0, pos) + "\\To Download";
                return path;
            }
            return fullPath;

        }
        //-------------------------------------------------------------------------
        public string GetConfigFileName()
        {
            return fullPath + "\\" + configFileName;
        }



    }

}

/*
 * Implements device-level operations of DeviceAccessDT on top of a parameter schema and a display
 * schema. Initialization validates both schema numbers, then builds, for the host and for each
 * further port with a usable schema, a PortDeviceInfo plus parameter, fault/alarm, file-group and
 * property objects that share it, and records each port's schema number in a dictionary. Later
 * operations read that state: cloning and cache copies build new schemas and copy schema contents,
 * offline access creates schemas from stored identification codes, Destroy releases the host
 * schema, and status text is cached per port. Errors mostly come back as return codes, with text
 * collected in m_strLastError.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using COMWrapperDT;
using ZenmeTro;
using DALMELIO.DrvAPI.Protocols.LanviNix;

namespace PelreVo
{
    public sealed partial class DeviceAccessDT : DeviceAccess
    {
        #region DPI Internal Stuff

        /// <summary>
        /// Identifiers of parameter flags; the indirect types fill the consecutive range 101 to
        /// 115, so IndirectType_n equals 101 + n.
        /// </summary>
        public enum ParameterFlag
        {
            AlwaysUploadDownload = 26,
            IndirectMode = 100,

            IndirectType_0 = 101,
            IndirectType_1 = 102,
            IndirectType_2 = 103,
            IndirectType_3 = 104,
            IndirectType_4 = 105,
            IndirectType_5 = 106,
            IndirectType_6 = 107,
            IndirectType_7 = 108,
            IndirectType_8 = 109,
            IndirectType_9 = 110,
            IndirectType_10 = 111,
            IndirectType_11 = 112,
            IndirectType_12 = 113,
            IndirectType_13 = 114,
            IndirectType_14 = 115,

            ExtendedParameterReference = 120,
            UsesRatingTableObject = 121,
            WritableReferencedParameter = 122,
            HideDisableSelection = 123,
            DatalinkOut = 124,
            DatalinkIn = 125,
            NotWritableWhile_IO_Active = 126,
            CommandParameter = 127,
            CurrentValueIsDefault = 128,
            UseZeroText = 129
        }

        public enum ParameterAttribute
        {
            FP_MaxDecimals = 17
        }

        #endregion

        #region Constructor Access

        /// <summary>
        /// Returns 0 when both schemas validate to a positive device number and per-port objects
        /// are built, -1 otherwise. The parameter schema supplies the host and port schema numbers,
        /// the initialize info, the initialize port value and the online state; from the display
        /// schema only its device number is used.
        /// </summary>
        private int InitializeUsingSchemaNumber(int nSchemaInstanceNumber, int nDisplaySchemaInstanceNumber)
        {
            #region Initialize Class Members

            int nDeviceSchemaInstanceNumber = -1;
            m_nHostPort = -1;
            m_DriveDBManager = null;
            m_DeviceParamList = null;
            m_DeviceFaultAlarmWarningAccessList = null;
            m_PortDeviceInfoList = null;
            m_DeviceFileGroupList = null;
            m_DeviceParamPropList = null;
            m_Port_SchemaDict = null;
            m_DeviceControlState = null;
            #endregion

            #region Create Parameter Schema Instance

            //Validate the schema instance, get the internal info
            if (m_SchemaCreator.ValidateSchemaInstance(nSchemaInstanceNumber, out m_strInitializeInfo, 
                out m_nInitializePortValue, out nDeviceSchemaInstanceNumber, out m_bIsOnline) != 0)
            {
                // A failed validation returns before any list is created, so every field set to
                // null above stays null and m_nHostPort stays -1.
                return -1;
            }

            try
            {
                // On OutOfMemoryException the text goes only to the console and setup continues
                // with the field still null; each later try block follows the same pattern.
                m_DriveDBManager = new DriveDBManager();
            }
            catch (OutOfMemoryException e)
            {
                Console.WriteLine("In DeviceAccess class" + e.ToString());
            }//catch OutOfMemoryException

            #endregion

            #region Create Display Schema Instance

            int nDisplaySchemaInstanceNumber_RetrySameDevice = -1;
            String _strunusedinfo;
            int _nunusedportvalue;
            bool _bunisOnline;
            
            //Validate the schema instance, get the internal info
            if (m_SchemaCreator.ValidateSchemaInstance(nDisplaySchemaInstanceNumber, out _strunusedinfo, 
                out _nunusedportvalue, out nDisplaySchemaInstanceNumber_RetrySameDevice, out _bunisOnline) != 0)
            {
                return -1;
            }

            // A display schema that names no device of its own falls back to the device number
            // from the first validation.
            if (nDisplaySchemaInstanceNumber_RetrySameDevice <= 0)
            {
                nDisplaySchemaInstanceNumber_RetrySameDevice = nDeviceSchemaInstanceNumber;
            }

            #endregion

            // Both numbers must be positive; otherwise no per-port object is created and -1 is
            // returned.
            if (nDeviceSchemaInstanceNumber > 0 && nDisplaySchemaInstanceNumber_RetrySameDevice > 0)
            {
                #region Create internal classes

                try
                {
                    m_DeviceParamList = new ArrayList();
                }
                catch (OutOfMemoryException e)
                {
                    Console.WriteLine("In DeviceAccess class" + e.ToString());
                }//catch OutOfMemoryException

                try
                {
                    m_DeviceFaultAlarmWarningAccessList = new ArrayList();
                }
                catch (OutOfMemoryException e)
                {
                    Console.WriteLine("In DeviceAccess class" + e.ToString());
                }//catch OutOfMemoryException

                try
                {
                    m_PortDeviceInfoList = new ArrayList();
                }
                catch (OutOfMemoryException e)
                {
                    Console.WriteLine("In DeviceAccess class" + e.ToString());
                }//catch OutOfMemoryException

                try
                {
                    m_DeviceFileGroupList = new List<DeviceFileGroup>();
                }
                catch(OutOfMemoryException e)
                {
                    Console.WriteLine("In DeviceAccess class" +e.ToString());           
                }//catch OutOfMemoryException 

                try
                {
                    m_DeviceParamPropList = new List<DeviceParamProp>();
                }
                catch (OutOfMemoryException e)
                {
                    Console.WriteLine("In DeviceAccess class" + e.ToString());
                }//catch OutOfMemoryException
            
                try
                {
                    m_Port_SchemaDict = new Dictionary<int, int>();
                }
                catch (OutOfMemoryException e)
                {
                    Console.WriteLine("In DeviceAccess class" + e.ToString());
                }//catch OutOfMemoryException
            
                #endregion Create internal classes

                #region Create Internal Classes For HOST Port

                try
                {
                    m_DeviceFaultAlarmWarningAccessList.Add(new DeviceFaultAlarmWarningAccess(HOST_PORT_VALUE, nDeviceSchemaInstanceNumber));
                }
                catch (OutOfMemoryException e)
                {
                    Console.WriteLine("In DeviceAccess class" + e.ToString());
                }//catch OutOfMemoryException

                try
                {
                    // The PortDeviceInfo must be appended before the next three objects, which
                    // each take the last element of m_PortDeviceInfoList as their port info.
                    m_PortDeviceInfoList.Add(new PortDeviceInfo(HOST_PORT_VALUE, nDeviceSchemaInstanceNumber, nDisplaySchemaInstanceNumber_RetrySameDevice));
                }
                catch (OutOfMemoryException e)
                {
                    Console.WriteLine("In DeviceAccess class" + e.ToString());
                }//catch OutOfMemoryException

                try
                {
                    m_DeviceParamList.Add(new DeviceParameter(HOST_PORT_VALUE, nDeviceSchemaInstanceNumber, 
                        nDisplaySchemaInstanceNumber_RetrySameDevice, m_PortDeviceInfoList[m_PortDeviceInfoList.Count-1] as PortDeviceInfo));
                }
                catch (OutOfMemoryException e)
                {
                    Console.WriteLine("In DeviceAccess class" + e.ToString());
                }//catch OutOfMemoryException

                try
                {
                    m_DeviceFileGroupList.Add(new DeviceFileGroup(HOST_PORT_VALUE, 
                        nDisplaySchemaInstanceNumber_RetrySameDevice, m_PortDeviceInfoList[m_PortDeviceInfoList.Count-1] as PortDeviceInfo));
                }
                catch(OutOfMemoryException e)
                {
                    Console.WriteLine("In DeviceAccess class" +e.ToString());
                }//catch OutOfMemoryException
                
                try
                {
                    m_DeviceParamPropList.Add(new DeviceParamProp(HOST_PORT_VALUE, nDeviceSchemaInstanceNumber, 
                        nDisplaySchemaInstanceNumber_RetrySameDevice, m_PortDeviceInfoList[m_PortDeviceInfoList.Count-1] as PortDeviceInfo));
                }
                catch (OutOfMemoryException e)
                {
                    Console.WriteLine("In DeviceAccess class" + e.ToString());
                }//catch OutOfMemoryException

                try
                {
                    // Maps port number to the parameter-side schema number; Destroy, GetHashCode
                    // and Equals read the host entry from it.
                    m_Port_SchemaDict.Add(HOST_PORT_VALUE, nDeviceSchemaInstanceNumber);
                }
                catch (OutOfMemoryException e)
                {
                    Console.WriteLine("In DeviceAccess class" + e.ToString());
                }//catch OutOfMemoryException

                // m_nHostPort gets a real value only here, which is how Destroy tells a host that
                // was set up from one that was not.
                m_nHostPort = HOST_PORT_VALUE;
                #endregion Create Internal Classes For HOST Port

                #region Create Internal Classes For Each Port

                // Ports after the host up to PortCount - 1 are probed; a port whose parameter
                // schema number is not positive is skipped entirely, so list positions need not
                // match port numbers: if only the host and two later ports pass, the second of
                // those sits at index 2 whatever its port number.
                for (int i = HOST_PORT_VALUE + 1; i < PortCount; i++)
                {
                    int nSchemaNumber_ActualPort = m_SchemaCreator.GetPortSchemaInstance(nDeviceSchemaInstanceNumber, i);
                    int nSchemaNumber_DiplayPort = m_SchemaCreator.GetPortSchemaInstance(nDisplaySchemaInstanceNumber_RetrySameDevice, i);

                    // As with the device, a display port without its own schema uses the parameter
                    // port's schema.
                    if (nSchemaNumber_DiplayPort <= 0)
                    {
                        nSchemaNumber_DiplayPort = nSchemaNumber_ActualPort;
                    }

                    if (nSchemaNumber_ActualPort > 0 && nSchemaNumber_DiplayPort > 0)
                    {
                        try
                        {
                            m_DeviceFaultAlarmWarningAccessList.Add(new DeviceFaultAlarmWarningAccess(i, nSchemaNumber_ActualPort));
                        }
                        catch (OutOfMemoryException e)
                        {
                            Console.WriteLine("In DeviceAccess class" + e.ToString());
                        }//catch OutOfMemoryException

                        try
                        {
                            m_PortDeviceInfoList.Add(new PortDeviceInfo(i, nSchemaNumber_ActualPort, nSchemaNumber_DiplayPort));
                        }
                        catch (OutOfMemoryException e)
                        {
                            Console.WriteLine("In DeviceAccess class" + e.ToString());
                        }//catch OutOfMemoryException

                        try
                        {
                            m_DeviceParamList.Add(new DeviceParameter(i, nSchemaNumber_ActualPort, nSchemaNumber_DiplayPort, 
                                m_PortDeviceInfoList[m_PortDeviceInfoList.Count-1] as PortDeviceInfo));
                        }
                        catch (OutOfMemoryException e)
                        {
                            Console.WriteLine("In DeviceAccess class" + e.ToString());
                        }//catch OutOfMemoryException

                        try
                        {
                            m_DeviceFileGroupList.Add(new DeviceFileGroup(i, nSchemaNumber_DiplayPort, 
                                m_PortDeviceInfoList[m_PortDeviceInfoList.Count-1] as PortDeviceInfo));
                        }
                        catch(OutOfMemoryException e)
                        {
                            Console.WriteLine("In DeviceAccess class" +e.ToString());
                        }//catch OutOfMemoryException

                        try
                        {
                            m_DeviceParamPropList.Add(new DeviceParamProp(i, nSchemaNumber_ActualPort, nSchemaNumber_DiplayPort, 
                                m_PortDeviceInfoList[m_PortDeviceInfoList.Count-1] as PortDeviceInfo));
                        }
                        catch (OutOfMemoryException e)
                        {
                            Console.WriteLine("In DeviceAccess class" + e.ToString());
                        }//catch OutOfMemoryException

                        try
                        {
                            m_Port_SchemaDict.Add(i, nSchemaNumber_ActualPort);
                        }
                        catch (OutOfMemoryException e)
                        {
                            Console.WriteLine("In DeviceAccess class" + e.ToString());
                        }//catch OutOfMemoryException

                    }//if (nSchemaNumber_ActualPort > 0 && nSchemaNumber_DiplayPort > 0)
                }//for (int i = HOST_PORT_VALUE + 1; i < PortCount; i++)
                #endregion Create Internal Classes For Each Port

                #region Create DeviceControlState Object

                try
                {
                    // Control state is built once, for the host port only.
                    m_DeviceControlState = new DeviceControlState(HOST_PORT_VALUE, nDeviceSchemaInstanceNumber);
                }
                catch (OutOfMemoryException e)
                {
                    Console.WriteLine("In DeviceAccess class" + e.ToString());
                }//catch OutOfMemoryException
                #endregion Create DeviceControlState Object

                return 0;
            }
            else
            {
                return -1;
            }
        }//InitializeUsingSchemaNumber

        #endregion Constructor Access

        #region Delegates Created To Override Methods

        [Browsable(false)]
        public override String LastError
        {
            // After disposal the stored text is returned unchanged; otherwise it is replaced by
            // the error text of the port that validation reported as the initialize port, and
            // stays as it was if that port has no DeviceParameter.
            get
            {
                if (IsDisposed)
                {
                    return m_strLastError;
                }

                DeviceParameter deviceParameter = GetPort(m_nInitializePortValue);
                if (deviceParameter != null)
                {
                    m_strLastError = "";
                    deviceParameter.GetLastErrorText(out m_strLastError);
                }

                return m_strLastError;
            }//get
        }//LastError

        #endregion

        #region Global Utility Access

        /// <summary>
        /// Builds a new instance on the parameter and display schema numbers of the port from
        /// GetPortValue, or of the host if that call fails, then copies the access mode and the
        /// highest-access-level setting. Returns null when disposed and throws when that port has
        /// no port info.
        /// </summary>
        public override DeviceAccess Clone()
        {
            if (IsDisposed)
            {
                return null;
            }

            int hostPort;
            if (GetPortValue(out hostPort) != 0)
            {
                hostPort = HOST_PORT_VALUE;
            }
            PortDeviceInfo portInfo = GetPortInfo(hostPort);
            if (portInfo == null)
            {
                throw new Exception(My.Resources.PelreVoResource.NoClone);
            }
            DeviceAccessDT ret = new DeviceAccessDT(portInfo.SchemaInstanceNumber, portInfo.DisplaySchemaInstanceNumber, this.ClientAppType);
            ret.SetAccessMode(eAccessMode);
            ret.AccessLevelSetToHighest = this.AccessLevelSetToHighest;
            return ret;
        }

        /// <summary>
        /// Configurations is assigned before any check, so callers always get a list, empty on
        /// failure. Returns -1 when disposed or without a database manager, the manager's own
        /// nonzero code unchanged, 0 on success, and -2 after appending the exception message and
        /// function name to m_strLastError.
        /// </summary>
        public int GetConfigCodeList(int BrandCode, int LanguageCode, int FamilyCode, int CustomCode, int MajorRev, int MinorRev, out List<ConfigCodeInfo> Configurations)
        {
            Configurations = new List<ConfigCodeInfo>();

            if (IsDisposed)
            {
                return -1;
            }

            if (m_DriveDBManager == null)
            {
                return -1;
            }

            try
            {
                List<Int32> codeList;
                List<string> textList;
                int ret = m_DriveDBManager.GetConfigCodeList(BrandCode, LanguageCode, FamilyCode, CustomCode, MajorRev, MinorRev, out codeList, out textList);
                if (ret != 0)
                {
                    return ret;
                }

                // Codes and texts are paired by index and the longer list is cut: 3 codes with 2
                // texts give 2 entries.
                int count = Math.Min(codeList.Count, textList.Count);
                for (int i = 0; i < count; i++)
                {
                    Configurations.Add(new ConfigCodeInfo(codeList[i], textList[i]));
                }

                return 0;
            }
            catch (Exception e)
            {
                if (m_strLastError.Length > 0)
                {
                    m_strLastError += Environment.NewLine;
                }
                m_strLastError += e.Message;
                m_strLastError += Environment.NewLine + String.Format(My.Resources.PelreVoResource.in_function, "DeviceAccessDT::GetConfigCodeList()");

                return -2;
            } // catch
        }

        /// <summary>
        /// Builds schemas from stored identification codes rather than a live device: each port
        /// present in portInfo, visited in ascending order below PortCount, gets a new schema; the
        /// host's becomes the root and each other port's schema is attached to it through AddPort.
        /// A host entry is required, and the returned instance wraps the root schema.
        /// </summary>
        public int CreateOfflineDeviceAccess(Dictionary<int, PortIdentification> portInfo, out DeviceAccessDT deviceAccess)
        {
            deviceAccess = null;

            if (IsDisposed)
            {
                return -1;
            }

            if (m_DriveDBManager == null)
            {
                return -1;
            }

            if (portInfo.ContainsKey(HOST_PORT_VALUE) == false)
            {
                return -1;
            }

            try
            {
                int schema = -1;
                bool instanceCreated;
                for (int i = 0; i < PortCount; i++)
                {
                    if (portInfo.ContainsKey(i))
                    {
                        int newSchema;
                        PortIdentification info = portInfo[i];
                        m_DriveDBManager.CreateSchemaInstance(info.BrandCode, info.LanguageCode, info.FamilyCode, info.ConfigCode, info.CustomCode, info.MajorRev, info.MinorRev,
                            out newSchema);

                        if (i == HOST_PORT_VALUE)
                        {
                            schema = newSchema;
                        }
                        else
                        {
                            // AddPort receives the schema value held at this point, which is the
                            // host's once the host index has been visited; instanceCreated is not
                            // inspected.
                            m_DriveDBManager.AddPort(schema, i, newSchema, out instanceCreated);
                        }
                    }
                }

                deviceAccess = new DeviceAccessDT(schema);
                return 0;
            } // try
            catch (Exception e)
            {
                if (m_strLastError.Length > 0)
                {
                    m_strLastError += Environment.NewLine;
                }
                m_strLastError += e.Message;
                m_strLastError += Environment.NewLine + String.Format(My.Resources.PelreVoResource.in_function, "DeviceAccessDT::CreateOfflineDeviceAccess()");

                return -2;
            } // catch
        }

        /// <summary>
        /// Releases the host's parameter schema through the database manager and returns its
        /// result; returns -1 when disposed, without a manager, or when the dictionary has no entry
        /// for m_nHostPort.
        /// </summary>
        public int Destroy()
        {
            if (IsDisposed)
            {
                return -1;
            }

            if (m_DriveDBManager == null)
            {
                return -1;
            }

            if (m_Port_SchemaDict.ContainsKey(m_nHostPort) == false)
            {
                return -1;
            }

            int schemaIndex = m_Port_SchemaDict[m_nHostPort];
            try
            {
                return m_DriveDBManager.Destroy(schemaIndex);
            }
            catch (Exception e)
            {
                if (m_strLastError.Length > 0)
                {
                    m_strLastError = m_strLastError + Environment.NewLine;
                }
                m_strLastError += e.Message;
                m_strLastError += Environment.NewLine + System.String.Format(My.Resources.PelreVoResource.in_function, "DeviceAccessDT::Destroy()");

                return -2;
            } // catch
        }

        #region Caching
        /// <summary>
        /// Per-port entry holding the last status text and the UTC time it was read.
        /// </summary>
        private class StatusTextCache
        {
            public DateTime LastUpdate;
            public String StatusText;
        }

        /// <summary>
        /// Reads device status text at most once per 300 ms for each port. The lock on the
        /// dictionary serializes callers, so other callers wait while a device read happens. Only
        /// the text is cached: a cache hit returns 0 even if the earlier read failed, and a failed
        /// read's text is still stored and handed out.
        /// </summary>
        internal int GetCachingStatusText(int nPortValue,  out String strStatusText)
        {
            strStatusText = "";
            int ret = 0;
            lock (m_StatusTextCache)
            {
                StatusTextCache stc;
                if (m_StatusTextCache.TryGetValue(nPortValue, out stc) == false)
                {
                    // if we don't have it in the cache, just read it. wait is up to our caller
                    stc = new StatusTextCache();
                    ret = GetDeviceStatusText(nPortValue, out strStatusText);
                    stc.LastUpdate = DateTime.UtcNow;
                    stc.StatusText = strStatusText;

                    m_StatusTextCache.Add(nPortValue, stc);
                }
                else if ((DateTime.UtcNow - stc.LastUpdate).TotalMilliseconds > 300)
                {
                    // in the cache, but old, update.  
                    ret = GetDeviceStatusText(nPortValue, out strStatusText);
                    stc.LastUpdate = DateTime.UtcNow;
                    stc.StatusText = strStatusText;
                }

                // The text always comes from the cache entry, which after a read holds what was
                // just fetched.
                strStatusText = stc.StatusText;
                return ret;
            }
        }
        #endregion

        /// <summary>
        /// Adds the construction thread id's hash to the host schema number rotated right by 8
        /// bits: for schema 0x105 the low byte 0x05 moves to the top as 0x05000000 and the rest
        /// shifts down to 0x01, adding 0x05000001. Equals compares the same two values, which keeps
        /// the two methods consistent. A host entry must exist in m_Port_SchemaDict.
        /// </summary>
        public override int GetHashCode()
        {
            uint ret = (uint)m_ConstructionThreadId.GetHashCode();

            ret += (uint)((m_Port_SchemaDict[HOST_PORT_VALUE] & 0x000000FF) << 24);
            ret += (uint)((m_Port_SchemaDict[HOST_PORT_VALUE] & 0xFFFFFF00) >> 8);

            return (int)ret;
        }

        /// <summary>
        /// Equal only when both instances were built on the same thread and share the host schema
        /// number; null and objects of other types are unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            DeviceAccessDT p = obj as DeviceAccessDT;
            if ((Object)p == null)
            {
                return false;
            }

            return (m_ConstructionThreadId == p.m_ConstructionThreadId) && m_Port_SchemaDict[HOST_PORT_VALUE] == p.m_Port_SchemaDict[HOST_PORT_VALUE];
        }

        /// <summary>
        /// Makes an independent copy: a new root schema from the host's device definition, a new
        /// attached schema for each other port in use, then the contents of each original schema
        /// copied into its counterpart. schemaNumbers and schemaCopyFrom are filled in step, so
        /// index i pairs a new schema with its source. The returned instance keeps the host's
        /// display schema.
        /// </summary>
        public DeviceAccessDT CreateCacheClone()
        {
            PortDeviceInfo hostInfo = GetPortInfo(HOST_PORT_VALUE);
            string deviceDefinition = hostInfo.GetDeviceDefinition();
            int schemaInstance = hostInfo.CreateNewSchema(deviceDefinition);

            List<int> schemaNumbers = new List<int>();
            List<int> schemaCopyFrom = new List<int>();
            int[] ports;
            GetPortsInUse(out ports);
            foreach (int p in ports)
            {
                if (p != HOST_PORT_VALUE)
                {
                    deviceDefinition = GetPortInfo(p).GetDeviceDefinition();
                    int number = hostInfo.CreateAndAttachSchema(deviceDefinition, schemaInstance, p);
                    schemaNumbers.Add(number);
                    schemaCopyFrom.Add(GetPortInfo(p).SchemaInstanceNumber);
                }
            }

            // start with the host to set the HostAndDisplayPortNum correctly. otherwise each subsequent CopySchemaInfo overwrite it with its own idea what it is
            hostInfo.CopySchemaInfo(hostInfo.SchemaInstanceNumber, schemaInstance);

            for (int i = 0; i < schemaNumbers.Count; i++)
            {
                hostInfo.CopySchemaInfo(schemaCopyFrom[i], schemaNumbers[i]);
            }

            return new DeviceAccessDT(schemaInstance, hostInfo.DisplaySchemaInstanceNumber, ClientAppType);
        }

        /// <summary>
        /// Copies schema contents from source into this instance's existing schemas, port by port,
        /// so no schema is created. The ports come from this instance, and each one is also looked
        /// up in source, so source needs port info for every one of them.
        /// </summary>
        public void CopyDataFrom(DeviceAccessDT source)
        {
            int[] ports;
            GetPortsInUse(out ports);

            // start with the host to set the HostAndDisplayPortNum correctly. otherwise each subsequent CopySchemaInfo overwrite it with its own idea what it is
            PortDeviceInfo hostInfo = GetPortInfo(HOST_PORT_VALUE);
            PortDeviceInfo sourceHostInfo = source.GetPortInfo(HOST_PORT_VALUE);

            sourceHostInfo.CopySchemaInfo(sourceHostInfo.SchemaInstanceNumber, hostInfo.SchemaInstanceNumber);

            foreach (int p in ports)
            {
                hostInfo = GetPortInfo(p);
                sourceHostInfo = source.GetPortInfo(p);

                sourceHostInfo.CopySchemaInfo(sourceHostInfo.SchemaInstanceNumber, hostInfo.SchemaInstanceNumber);
            }
        }

        /// <summary>
        /// Returns false when disposed, when the port in parameterID has no DeviceParameter, or
        /// when the range check throws, in which case the message and function name are appended to
        /// m_strLastError.
        /// </summary>
        public bool IsParameterInRange(ParameterID parameterID, Int32 nParameterValue)
        {
            if (IsDisposed)
            {
                return false;
            }

            DeviceParameter port = GetPort(parameterID.Port);
            bool ret;
            if (port != null)
            {
                try
                {
                    ret = port.IsParameterInRange(parameterID.Number, parameterID.Type, nParameterValue);
                }
                catch (Exception e)
                {
                    if (m_strLastError.Length > 0)
                    {
                        m_strLastError += Environment.NewLine;
                    }
                    m_strLastError += e.Message;
                    m_strLastError += Environment.NewLine + String.Format(My.Resources.PelreVoResource.in_function, "DeviceAccessDT::IsParameterInRange()");
                    ret = false;
                }
            }
            else
            {
                return false;
            }

            return ret;
        }

        /// <summary>
        /// Lets the user pick a device in a dialog owned by parentWindow, creates an online schema
        /// for it and wraps it using that one schema as both parameter and display schema.
        /// m_strLastError is cleared first, so after a failure it holds only this call's error.
        /// </summary>
        public int BrowseForDevice(int parentWindow, eClientApp clientType, out DeviceAccessDT deviceAccess)
        {
            deviceAccess = null;
            m_strLastError = String.Empty;

            try
            {
                String deviceName, deviceDef;
                int ret = m_DriveDBManager.BrowseForDevice(parentWindow, true, true, out deviceName, out deviceDef);
                // An empty device name with a zero result returns 0 while deviceAccess stays null,
                // so callers must check the out value as well as the return code.
                if (ret != 0 || String.IsNullOrEmpty(deviceName))
                {
                    return ret;
                }

                int schemaInstance;
                ret = m_DriveDBManager.CreateOnlineSchema(parentWindow, deviceName, deviceDef, out schemaInstance);
                if (ret != 0)
                {
                    // A result of -2 from CreateOnlineSchema gets its own message before the code
                    // is passed on.
                    if (ret == -2)
                    {
                        m_strLastError = "???? Device is in Boot mode - cannot connect";
                    }
                    return ret;
                }

                deviceAccess = new DeviceAccessDT(schemaInstance, schemaInstance, clientType);

                return 0;
            }
            catch (Exception e)
            {
                m_strLastError = e.Message;
                return -1;
            }
        }

        #endregion Global Utility Access
    }//DeviceAccessDT

    #region DPI Internal Stuff

    /// <summary>
    /// Bits of a 32-bit parameter descriptor; multi-bit fields are spread over named bits: data
    /// type in bits 0 to 2 with extension bits 16 to 18, decimal places in bits 12 to 15 and access
    /// level in bits 22 to 24. Bit 20 has no member.
    /// </summary>
    [Flags]
    internal enum DpiParameterDescriptor : uint
    {
        DataTypeBit1 = (1 << 0),
        DataTypeBit2 = (1 << 1),
        DataTypeBit3 = (1 << 2),
        SignType = (1 << 3),
        Hidden = (1 << 4),
        NotALinkSink = (1 << 5),
        NotRecallable = (1 << 6),
        Enum = (1 << 7),
        Writable = (1 << 8),
        NotWritableWhenEnabled = (1 << 9),
        Instance = (1 << 10),
        UsesBitEnumMask = (1 << 11),
        DecimalPlaceBit0 = (1 << 12),
        DecimalPlaceBit1 = (1 << 13),
        DecimalPlaceBit2 = (1 << 14),
        DecimalPlaceBit3 = (1 << 15),
        ExtendedDataTypeBit4 = (1 << 16),
        ExtendedDataTypeBit5 = (1 << 17),
        ExtendedDataTypeBit6 = (1 << 18),
        ParameterExists = (1 << 19),
        FormulaLink = (1 << 21),
        AccessLevelBit1 = (1 << 22),
        AccessLevelBit2 = (1 << 23),
        AccessLevelBit3 = (1 << 24),
        WritableEnums = (1 << 25),
        NotALinkSource = (1 << 26),
        EnhancedBitEnum = (1 << 27),
        EnhancedEnum = (1 << 28),
        UsesDpiLimitsObject = (1 << 29),
        ExtendedDescriptor = (1 << 30),
        /// <summary>
        /// Written as 1u because 1 &lt;&lt; 31 is a negative int constant, which cannot convert to
        /// this uint enum.
        /// </summary>
        AlwaysUploadAndDownload = (1u << 31),
    }

    /// <summary>
    /// Members after Invalid count on from 1, so Bool_8 is 1 and Single is 8.
    /// </summary>
    internal enum DpiParameterType
    {
        Invalid = 0,
        Bool_8,
        Bool_16,
        Bool_32,
        Byte,
        Int16,
        Int32,
        Char,
        Single,
    }

    #endregion

    #region Writing With Callback

    /// <summary>
    /// Reports progress while a write runs, passing the completion value and the message to be sent
    /// next.
    /// </summary>
    public delegate void WriteCallback(double pctDone, DpiMsg nextMessage);

    #endregion

}//namespace PelreVo

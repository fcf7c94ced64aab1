/*
 * Reads and changes Windows Firewall settings through the COM firewall type library: the on/off
 * state, the exceptions-not-allowed flag, ICMP options, globally open ports, authorized
 * applications and services. Code reaches one shared instance through GlobalInstance. Almost every
 * member goes through Profile, which builds a new firewall manager object on each access and picks
 * the profile from profileTypeRequested. Setting profileTypeRequested therefore changes which
 * profile every later call reads or writes. The enabled setter is the one member that first tries
 * the newer policy object and uses the older profile API only when that object cannot be created.
 */
using System;
using System.IO;
using System.Security.Principal;
using System.Windows.Forms;
using System.Diagnostics;
using System.Collections;

using NetFwPublicTypeLib;

namespace SolviTo.WFCU
{
	public class FWWrapper
	{
		/// <summary>
		/// Holds the single shared instance. It is created on the first read of GlobalInstance,
		/// because the constructor is private.
		/// </summary>
		static FWWrapper g_FWWrapper;

        private FWWrapper()
        {
        }

        public static FWWrapper GlobalInstance
        {
            get
            {
                if (g_FWWrapper == null)
                {
                    g_FWWrapper = new FWWrapper();
                }
                return g_FWWrapper;
            }
        }

        public bool FirewallWritable
        {
            get
            {
                bool fWriteAccess = false;
                // True only when the current Windows identity is in the built-in Administrators
                // role. It does not check the firewall itself.
                WindowsPrincipal objPrincipal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
                if (objPrincipal.IsInRole(WindowsBuiltInRole.Administrator))
                {
                    fWriteAccess = true;
                }
                return fWriteAccess;
            }
        }

		/// <summary>
		/// Defaults to the current profile. Profile and the bFirewallEnabled setter both branch on
		/// this value.
		/// </summary>
		private NET_FW_PROFILE_TYPE_ m_profileTypeRequested = NET_FW_PROFILE_TYPE_.NET_FW_PROFILE_CURRENT;

        public NET_FW_PROFILE_TYPE_ profileTypeRequested
        {
            get
            {
                return m_profileTypeRequested;
            }
            set
            {
                m_profileTypeRequested = value;
            }
        }

        /// <summary>
        /// Each read creates a new manager COM object rather than caching one, so every Profile
        /// access starts from a fresh manager. A creation failure is rethrown with the original
        /// exception as its inner exception.
        /// </summary>
        public NetFwMgrClass FWMgr
        {
            get
            {
                NetFwMgrClass mgr = null;
                try
                {
                    mgr = new NetFwMgrClass();
                }
                catch (Exception ex)
                {
                    throw new Exception("Could not create NetFwMgrClass object.", ex);
                }
                return mgr;
            }
        }

        public bool bFirewallEnabled
        {
            get
            {
                // The getter always reads through the older profile API, even when the setter
                // wrote through the newer policy object.
                return Profile.FirewallEnabled;
            }
            set
            {
                NetFwPolicy2Class FWpolicy2 = null;
                try
                {
                    // A failure to create the newer policy object is swallowed on purpose. A null
                    // FWpolicy2 then selects the older-API branch below.
                    FWpolicy2 = new NetFwPolicy2Class();
                }
                catch
                {
                }

                try
                {
                    if (FWpolicy2 != null)
                    {
                        // PRIVATE is the starting value, so any requested type not listed in the
                        // switch is written to the private profile.
                        NET_FW_PROFILE_TYPE2_ CurrentProfiles = NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_PRIVATE;
                        switch (profileTypeRequested)
                        {
                            case NET_FW_PROFILE_TYPE_.NET_FW_PROFILE_CURRENT:
                                // CurrentProfileTypes is a bit mask and may hold more than one
                                // active profile. The whole mask is passed on unchanged.
                                CurrentProfiles = (NET_FW_PROFILE_TYPE2_)FWpolicy2.CurrentProfileTypes;
                                break;
                            case NET_FW_PROFILE_TYPE_.NET_FW_PROFILE_DOMAIN:
                                CurrentProfiles = NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_DOMAIN;
                                break;
                            // The older "standard" profile type maps onto the newer private
                            // profile.
                            case NET_FW_PROFILE_TYPE_.NET_FW_PROFILE_STANDARD:
                                CurrentProfiles = NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_PRIVATE;
                                break;
                        }
                        FWpolicy2.set_FirewallEnabled(CurrentProfiles, value);
                    }
                    else
                    {
                        Profile.FirewallEnabled = value;
                    }

                }
                catch (Exception ex)
                {
                    throw new Exception("Could not enable\\disable firewall.", ex);
                }
            }
        }

        public bool PublicProfileIsActive
        {
            get
            {
                bool bIsActive = false;

                try
                {
                    // Get the current profile for the local firewall policy.
                    INetFwPolicy2 FWPolicy2 = new NetFwPolicy2Class();

                    NET_FW_PROFILE_TYPE2_ CurrentProfileTypes = (NET_FW_PROFILE_TYPE2_)FWPolicy2.CurrentProfileTypes;

                    // Tests only the PUBLIC bit of the mask. For example, a mask of PRIVATE|PUBLIC
                    // still gives true.
                    if ((CurrentProfileTypes & NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_PUBLIC) > 0)
                    {
                        bIsActive = true;
                    }
                }
                catch
                {
                }
                // Any failure, including not being able to create the policy object, gives false
                // rather than an exception.
                return bIsActive;
            }
        }

        public bool bExceptionsNotAllowed
        {
            get
            {
                // The getter is not wrapped. Only a failed write is rethrown with the message
                // below.
                return Profile.ExceptionsNotAllowed;
            }
            set
            {
                try
                {
                    Profile.ExceptionsNotAllowed = value;
                }
                catch (Exception ex)
                {
                    throw new Exception("Could not change firewall exceptions not allowed state.", ex);
                }
            }
        }

        public FWState FirewallState
        {
            get
            {
                FWState mode;
                // Reads Profile twice, so the getter creates two manager objects. When the
                // firewall is disabled the result is Off whatever the exceptions flag says.
                if (bFirewallEnabled == true && bExceptionsNotAllowed == true)
                {
                    mode = FWState.OnWithoutExceptions;
                }
                else if (bFirewallEnabled == true && bExceptionsNotAllowed == false)
                {
                    mode = FWState.OnWithExceptions;
                }
                else
                {
                    mode = FWState.Off;
                }

                return mode;
            }
            set
            {
                switch (value)
                {
                    case FWState.OnWithoutExceptions:
                        // The enabled part goes through bFirewallEnabled and so may use the newer
                        // policy object. The exceptions flag is always written through the older
                        // Profile, without the wrapping message used by bExceptionsNotAllowed.
                        bFirewallEnabled = true;
                        Profile.ExceptionsNotAllowed = true;
                        break;
                    case FWState.OnWithExceptions:
                        bFirewallEnabled = true;
                        Profile.ExceptionsNotAllowed = false;
                        break;
                    // Off, and any other value, turns the firewall off and also clears
                    // exceptions-not-allowed.
                    default:
                        bFirewallEnabled = false;
                        Profile.ExceptionsNotAllowed = false;
                        break;
                }
            }
        }

        // Get the current profile applicable to this machine.
        public INetFwProfile Profile
        {
            get
            {
                INetFwProfile profile;
                // The current profile is asked for directly, because the other requested types are
                // looked up by type.
                if (profileTypeRequested == NET_FW_PROFILE_TYPE_.NET_FW_PROFILE_CURRENT)
                {
                    profile = FWMgr.LocalPolicy.CurrentProfile;
                }
                else
                {
                    profile = FWMgr.LocalPolicy.GetProfileByType(profileTypeRequested);
                }
                return profile;
            }
        }

        public NET_FW_PROFILE_TYPE_ ProfileType
        {
            get
            {
                // Always reports the manager's current profile type and ignores
                // profileTypeRequested.
                return FWMgr.CurrentProfileType;
            }
        }

        public ICMPSettings ICMPSettingsProperty
        {
            get
            {
                // Copies the ten ICMP flags of the selected profile into a new ICMPSettings
                // snapshot. Later firewall changes do not update it.
                ICMPSettings icmpSettings = new ICMPSettings();

                // Get the current profile for the local firewall policy.
                INetFwIcmpSettings oIcmpSettings;
                oIcmpSettings = Profile.IcmpSettings;

                icmpSettings.m_bAllowInboundEchoRequest = oIcmpSettings.AllowInboundEchoRequest;
                icmpSettings.m_bAllowInboundMaskRequest = oIcmpSettings.AllowInboundMaskRequest;
                icmpSettings.m_bAllowInboundRouterRequest = oIcmpSettings.AllowInboundRouterRequest;
                // The ICMPSettings field name drops the word Request that the COM property name
                // carries.
                icmpSettings.m_bAllowInboundTimestamp = oIcmpSettings.AllowInboundTimestampRequest;
                icmpSettings.m_bAllowOutboundDestinationUnreachable = oIcmpSettings.AllowOutboundDestinationUnreachable;
                icmpSettings.m_bAllowOutboundPacketTooBig = oIcmpSettings.AllowOutboundPacketTooBig;
                icmpSettings.m_bAllowOutboundParameterProblem = oIcmpSettings.AllowOutboundParameterProblem;
                icmpSettings.m_bAllowOutboundSourceQuench = oIcmpSettings.AllowOutboundSourceQuench;
                icmpSettings.m_bAllowOutboundTimeExceeded = oIcmpSettings.AllowOutboundTimeExceeded;
                icmpSettings.m_bAllowRedirect = oIcmpSettings.AllowRedirect;

                return icmpSettings;
            }
            set
            {
                // Writes all ten flags from the given ICMPSettings back to the profile in one
                // pass. If one write fails, the flags before it stay changed.
                try
                {
                    // Get the current profile for the local firewall policy.
                    INetFwIcmpSettings oIcmpSettings;

                    // retrieve the ICMP Settings object
                    oIcmpSettings = Profile.IcmpSettings;

                    // Set icmpSettings
                    oIcmpSettings.AllowInboundEchoRequest = value.m_bAllowInboundEchoRequest;
                    oIcmpSettings.AllowInboundMaskRequest = value.m_bAllowInboundMaskRequest;
                    oIcmpSettings.AllowInboundRouterRequest = value.m_bAllowInboundRouterRequest;
                    oIcmpSettings.AllowInboundTimestampRequest = value.m_bAllowInboundTimestamp;
                    oIcmpSettings.AllowOutboundDestinationUnreachable = value.m_bAllowOutboundDestinationUnreachable;
                    oIcmpSettings.AllowOutboundPacketTooBig = value.m_bAllowOutboundPacketTooBig;
                    oIcmpSettings.AllowOutboundParameterProblem = value.m_bAllowOutboundParameterProblem;
                    oIcmpSettings.AllowOutboundSourceQuench = value.m_bAllowOutboundSourceQuench;
                    oIcmpSettings.AllowOutboundTimeExceeded = value.m_bAllowOutboundTimeExceeded;
                    oIcmpSettings.AllowRedirect = value.m_bAllowRedirect;
                }
                catch (Exception ex)
                {
                    throw new Exception("Could not change firewall Icmp setting.", ex);
                }
            }
        }

        /// <summary>
        /// Gets a the setting for a given Icmp command
        /// </summary>
        /// <param name="sICMP"></param>
        /// <returns></returns>
        public bool GetICMPCommandSetting(string sICMP)
        {
            bool bResult = false;

            // Names must match exactly and are case-sensitive. "Time Exceeded" contains a space
            // and "PacketToBig" uses this spelling. FormChangesFile.ValidICMP accepts the same ten
            // names.
            if (sICMP == "Echo")
            {
                bResult = Profile.IcmpSettings.AllowInboundEchoRequest;
            }
            else if (sICMP == "SourceQuench")
            {
                bResult = Profile.IcmpSettings.AllowOutboundSourceQuench;
            }
            else if (sICMP == "Redirect")
            {
                bResult = Profile.IcmpSettings.AllowRedirect;
            }
            else if (sICMP == "DestinationUnreachable")
            {
                bResult = Profile.IcmpSettings.AllowOutboundDestinationUnreachable;
            }
            else if (sICMP == "RouterRequest")
            {
                bResult = Profile.IcmpSettings.AllowInboundRouterRequest;
            }
            else if (sICMP == "Time Exceeded")
            {
                bResult = Profile.IcmpSettings.AllowOutboundTimeExceeded;
            }
            else if (sICMP == "ParameterProblem")
            {
                bResult = Profile.IcmpSettings.AllowOutboundParameterProblem;
            }
            else if (sICMP == "MaskRequest")
            {
                bResult = Profile.IcmpSettings.AllowInboundMaskRequest;
            }
            else if (sICMP == "TimestampRequest")
            {
                bResult = Profile.IcmpSettings.AllowInboundTimestampRequest;
            }
            else if (sICMP == "PacketToBig")
            {
                bResult = Profile.IcmpSettings.AllowOutboundPacketTooBig;
            }
            // An unknown name returns false, the same result as a known option that is disallowed.
            return bResult;
        }
        /// <summary>
        /// Sets a value for an ICMP command setting
        /// </summary>
        /// <param name="sICMP"></param>
        /// <param name="bValue"></param>
        /// <returns></returns>
        public bool SetICMPCommandSetting(string sICMP, bool bValue)
        {
            // The result reports only whether the name was recognized, not whether the write took
            // effect. Each branch reads Profile again, which creates a new manager.
            bool bResult = false;

            if (sICMP == "Echo")
            {
                Profile.IcmpSettings.AllowInboundEchoRequest = bValue;
                bResult = true;
            }
            else if (sICMP == "SourceQuench")
            {
                Profile.IcmpSettings.AllowOutboundSourceQuench = bValue;
                bResult = true;
            }
            else if (sICMP == "Redirect")
            {
                Profile.IcmpSettings.AllowRedirect = bValue;
                bResult = true;
            }
            else if (sICMP == "DestinationUnreachable")
            {
                Profile.IcmpSettings.AllowOutboundDestinationUnreachable = bValue;
                bResult = true;
            }
            else if (sICMP == "RouterRequest")
            {
                Profile.IcmpSettings.AllowInboundRouterRequest = bValue;
                bResult = true;
            }
            else if (sICMP == "Time Exceeded")
            {
                Profile.IcmpSettings.AllowOutboundTimeExceeded = bValue;
                bResult = true;
            }
            else if (sICMP == "ParameterProblem")
            {
                Profile.IcmpSettings.AllowOutboundParameterProblem = bValue;
                bResult = true;
            }
            else if (sICMP == "MaskRequest")
            {
                Profile.IcmpSettings.AllowInboundMaskRequest = bValue;
                bResult = true;
            }
            else if (sICMP == "TimestampRequest")
            {
                Profile.IcmpSettings.AllowInboundTimestampRequest = bValue;
                bResult = true;
            }
            else if (sICMP == "PacketToBig")
            {
                Profile.IcmpSettings.AllowOutboundPacketTooBig = bValue;
                bResult = true;
            }
            // For example, "echo" in lower case matches no branch and returns false without
            // touching the firewall.
            return bResult;
        }

        /// <summary>
        /// Gets a globally open port.
        ///  </summary>
        public INetFwOpenPort GetOpenPort(int portNumber, NET_FW_IP_PROTOCOL_ ipProtocol)
        {
            INetFwOpenPort openPort = null;

            // Retreive the collection of open ports.
            
            try
            {
                // Looks the port up by number and protocol in the profile's globally open ports. A
                // FileNotFoundException from this lookup is taken to mean the port is not listed,
                // and null is returned.
                openPort = Profile.GloballyOpenPorts.Item(portNumber, ipProtocol);
            }
            catch (FileNotFoundException fileNotFountException)
            {
                Trace.WriteLine("Exception: {0}", fileNotFountException.ToString());
            }
            catch (Exception ex)
            {
                // Any other lookup failure is passed on to the caller.
                throw ex;
            }

            return openPort;

        }

        /// <summary>
        /// Enumerates all open ports.
        ///  </summary>
        public SortedList GetOpenPorts()
        {
            SortedList sl = new SortedList();

            // Retreive the collection of open ports.
            INetFwOpenPorts portCol = Profile.GloballyOpenPorts;

            foreach (NetFwOpenPort port in portCol)
            {
                // The key joins the port number with the protocol enum name. For example, 80 over
                // TCP gives "80NET_FW_IP_PROTOCOL_TCP". The SortedList orders keys as strings, so
                // "443..." sorts before "80...".
                string sPortProtocol = port.Port.ToString() + port.Protocol.ToString();
                // SortedList.Add throws ArgumentException if two entries give the same key.
                sl.Add(sPortProtocol, port);
            }
            return sl;

        }

        public void AddPort(bool enabled, bool localOnly, string portName, int portNumber, NET_FW_IP_PROTOCOL_ protocol)
        {
            NET_FW_SCOPE_ scope;
            // localOnly chooses between a local-subnet scope and an all-addresses scope for both
            // the updated port and a newly created one.
            if (localOnly == true)
            {
                scope = NET_FW_SCOPE_.NET_FW_SCOPE_LOCAL_SUBNET; // local subnet only
            }
            else
            {
                scope = NET_FW_SCOPE_.NET_FW_SCOPE_ALL; // all scopes
            }

            try
            {
                bool exists = false;

                INetFwProfile profile = Profile;

                // First searches the open ports that belong to each firewall service for a
                // matching number and protocol.
                foreach (INetFwService service in profile.Services)
                {
                    INetFwOpenPorts serviceOpenPorts;

                    try
                    {
                        serviceOpenPorts = service.GloballyOpenPorts;
                    }
                    catch (Exception) { //catching the exception closing port of the driver service or CertEvent service
                        // Services whose port list cannot be read are skipped, so one bad service
                        // does not stop the search.
                        continue;

                    }

                    foreach (INetFwOpenPort sop in serviceOpenPorts)
                    {
                        // Entries for port 137 never match. A request for port 137 therefore
                        // always falls through to creating a new global open port.
                        if (sop.Port == portNumber && sop.Protocol == protocol && sop.Port != 137)
                        {
                            // A service port that matches gets only its enabled state and scope
                            // changed. Its name is kept, and portName is ignored.
                            sop.Enabled = enabled;
                            sop.Scope = scope;

                            exists = true;
                            break;
                        }
                    }

                    if (exists == true)
                    {
                        // Stops at the first service that had a match, so only one matching entry
                        // is updated.
                        break;
                    }

                }

                // With no matching service port, a new globally open port is built from the
                // arguments and added to the profile's globally open ports.
                if (exists == false)
                {
                    NetFwOpenPort openPort = new NetFwOpenPortClass();

                    // Create a new open port rule on the local computer
                    openPort.Enabled = enabled;
                    openPort.Scope = scope;
                    openPort.Name = portName;
                    openPort.Port = portNumber;
                    openPort.Protocol = protocol;

                    // Add the new open Port to the list of globally open ports
                    profile.GloballyOpenPorts.Add(openPort);

                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void RemovePort(int portNumber, NET_FW_IP_PROTOCOL_ protocol)
        {
            try
            {
                // Removes the entry by port number and protocol. Any failure is rethrown with a
                // message naming the port number.
                Profile.GloballyOpenPorts.Remove(portNumber, protocol);
            }
            catch (Exception ex)
            {
                throw new Exception("Couldn't remove " + portNumber.ToString() + " from list of globally open ports.", ex);
            }
        }

        public INetFwAuthorizedApplication GetAuthorizedApp(string imageName)
        {
            INetFwAuthorizedApplication authApp = null;
            try
            {
                // Looks the application up by its image path. A FileNotFoundException means it is
                // not listed and gives null; other failures are passed on.
                authApp = Profile.AuthorizedApplications.Item(imageName);
            }
            catch (FileNotFoundException fileNotFountException)
            {
                Trace.WriteLine(fileNotFountException.Message);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return authApp;
        }

        /// <summary>
		/// Enumerate all authorized applications
		/// </summary>
        public SortedList GetAuthorizedApps()
        {
            SortedList sl = new SortedList();
            INetFwAuthorizedApplications apps;

            try
            {
                apps = Profile.AuthorizedApplications;
            }
            catch
            {
                // If the authorized-applications collection cannot be read, the result is an empty
                // list rather than an exception.
                return sl;
            }

            int cnt = apps.Count;

            foreach (NetFwAuthorizedApplication app in apps)
            {
                string sImageFileName = app.ProcessImageFileName;
                // Keyed by image path. When two entries share a path, only the first one
                // enumerated is kept, which avoids SortedList's duplicate-key exception.
                if (!sl.ContainsKey(sImageFileName))
                {
                    sl.Add(sImageFileName, app);
                }
            }
            return sl;

        }

        public void AddAuthorizedApp(string name,
								string imageName,
								bool enabled,
								NET_FW_SCOPE_ localSubnetOnly)
        {
            // Profile is read outside the try, so a failure to create the manager surfaces
            // directly from here.
            INetFwProfile profile = Profile;

            try
            {
                NetFwAuthorizedApplication app = new NetFwAuthorizedApplicationClass();

                app.Enabled = enabled;
                // The scope value is passed through as given, despite the parameter's name.
                app.Scope = localSubnetOnly;
                app.Name = name;
                app.ProcessImageFileName = imageName;
                profile.AuthorizedApplications.Add(app);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void RemoveAuthorizedApp(string imageName)
        {
            INetFwProfile profile = Profile;


            try
            {
                profile.AuthorizedApplications.Remove(imageName);
            }
            catch (Exception ex)
            {
                // Builds the error text from the part of the path after the last backslash,
                // prefixed with the full type name. For example, "C:\\x\\app.exe" gives
                // "SolviTo.WFCU.FWWrapperapp.exe". A path with no backslash is kept whole.
                string sName = imageName;
                if (imageName != null)
                {
                    int iLoc = sName.LastIndexOf("\\");
                    sName = sName.Remove(0, iLoc + 1);
                    sName = this.GetType() + sName;
                }
                // When imageName is null, the concatenation leaves an empty name in the message.
                string strMessage = "Couldn't remove " + sName + " from list of authorized applications.";

                Trace.WriteLine(strMessage);
                throw new Exception(strMessage, ex);
            }
        }

        public ArrayList GetServices()
        {
            // Copies the profile's services into a plain ArrayList so callers can use them after
            // the enumeration ends.
            ArrayList al = new ArrayList();

            foreach (INetFwService service in Profile.Services)
            {
                al.Add(service);
            }

            return al;
        }
	}
}

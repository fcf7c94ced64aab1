using System;
using System.Xml;
using System.Diagnostics;
using NetFwPublicTypeLib;
using System.IO;

namespace SolviTo.WFCU
{
	/// <summary>
	/// Provides a wrapper class for applying settings to the Windows firewall.
	/// </summary>
	public class ApplyChangesToFirewall
	{
		// Member variables
		private XmlDocument m_ChangesFile;
		private XmlNamespaceManager m_nsMgr;

		private FWWrapper m_FWWrapper;

		/// <summary>
		/// Keeps the caller's document; all three sections are read from it when ApplyChanges runs.
		/// </summary>
		public ApplyChangesToFirewall( XmlDocument ChangesFile ) 
		{
			m_ChangesFile = ChangesFile;

			m_FWWrapper = FWWrapper.GlobalInstance;
            
            // Register the default namespace
            m_nsMgr = new XmlNamespaceManager( ChangesFile.NameTable );
            // XPath 1.0 cannot match namespaced elements without a prefix. This URI must match the
            // change file's namespace exactly, or every query finds no nodes and ApplyChanges
            // reports success with nothing applied.
            m_nsMgr.AddNamespace( "w", WFCUHelpers.WFCUNamespaceURI );
		}

		/// <summary>
		/// Main method for applying changes to the firewall.
		/// </summary>
		/// <returns>A flag indicating whether the changes applied successfully.</returns>
		public bool ApplyChanges()
		{
			// Individual result flags
			bool bAppsResult          = true;
			bool bPortsResult         = true;
			bool bICMPResult          = true;

			// Function result flag
			bool bFunctionReturnValue = false;
           
			// Apply each exception section and record results
			bAppsResult  = ApplyAuthorizedApps();
			// All three sections always run, and a failed section does not stop the later ones;
			// the results are combined only afterwards.
			bPortsResult = ApplyPorts();
			bICMPResult  = ApplyICMPSettings();
           
			// Check results to decide if we applied the settings correctly
			bFunctionReturnValue   = bAppsResult && bPortsResult && bICMPResult;

			// True only when every section succeeded. A section with no matching nodes counts as
			// success.
			return bFunctionReturnValue;
		}

		/// <summary>
		/// Handles authorized application changes.
		/// </summary>
		/// <returns>A flag indicating whether the changes applied successfully.</returns>
		private bool ApplyAuthorizedApps()
		{
			// Intermediate result flag
			bool bFunctionReturnValue      = true;

			// Internal logic for logging
			bool bActionLogged             = false;

			// Our application nodes
			XmlNodeList nlAuthorizedApps   = null;

           // Local variables
			string sAppPathAndName         = "";
			string sAppName                = "";
			string sTemp                   = "";

			// Select only the nodes we need
			nlAuthorizedApps = m_ChangesFile.SelectNodes(
				WFCUHelpers.PrependNamespacePrefix("ProcessException"), m_nsMgr );
           
			// Don't do any work unless there are apps to add
			if ( nlAuthorizedApps.Count > 0 )
			{
				// Get the string we're going to use to log our changes
				sTemp = WFCUHelpers.GetStringFromResourceID( "AuthApps", "AuditStrings" );
           
				// Do each authorized application
				int nCount = 1;
				// Each app is tried on its own. One failure marks the result false, but the rest
				// are still added.
				for( int cnt = 0; cnt < nlAuthorizedApps.Count; cnt++ )
				{
					// Intradomain logic
					bool bAppAddedSuccessfully = true;
                   
					// Grab our data
					sAppPathAndName = nlAuthorizedApps[ cnt ].Attributes.GetNamedItem( "pathName" ).Value;

					// Get the app name from its path
					FileInfo file = new FileInfo( sAppPathAndName );
					// The last path segment becomes the firewall entry name, e.g. C:\Tools\svc.exe
					// gives svc.exe.
					sAppName = file.Name;
           
					try
					{
						// NOTE this blindly adds apps, no matter what
						if( Wow64RedirectionHelper.Is64BitOS() &&
							sAppPathAndName.Contains( "inetinfo.exe" ))
						{
							IntPtr pOldValue = new IntPtr();
							// For a 32-bit process on a 64-bit OS, System32 paths are redirected
							// to SysWOW64. Turning redirection off lets the inetinfo.exe path
							// resolve to the native file. pOldValue carries the previous state to
							// the revert call.
							Wow64RedirectionHelper.Wow64DisableWow64FsRedirection( ref pOldValue );
							try
							{
								m_FWWrapper.AddAuthorizedApp( file.Name, sAppPathAndName,
									true, NET_FW_SCOPE_.NET_FW_SCOPE_ALL );
							}
							finally
							{
								// Restores the thread's redirection so later file access in this
								// process is redirected again.
								Wow64RedirectionHelper.Wow64RevertWow64FsRedirection( pOldValue );
							}
						}
						else
						{
							m_FWWrapper.AddAuthorizedApp( file.Name, sAppPathAndName,
								true, NET_FW_SCOPE_.NET_FW_SCOPE_ALL );
						}
					}
					catch( Exception e )
					{
						Trace.WriteLine( "Exception: {0}", e.ToString() );

						// Notify the event manager
						EventMgr.GlobalInstance.RecordEvent( "ERR_FW_ADDAPP",
							WFCUEventType.ERROR, sAppName, sAppPathAndName );

						bAppAddedSuccessfully = false;
						bFunctionReturnValue  = false;
					}
					finally
					{
						// Only successful entries are appended to the audit text.
						if ( bAppAddedSuccessfully )
						{
							bActionLogged = true;
							sTemp        += sAppPathAndName;

							// nCount counts successes from 1, so with three successful apps the
							// text reads prefix + "a, b, c" with no trailing separator.
							if ( nCount < nlAuthorizedApps.Count )
								sTemp    += ", ";

							nCount++;
						}
					}
				}
			}

			// Log the action, if there was one
			if ( bActionLogged )
				EventMgr.GlobalInstance.LogAudit( sTemp );

			return bFunctionReturnValue;
		}

		/// <summary>
		/// Handles port changes.
		/// </summary>
		/// <returns>A flag indicating whether the changes applied successfully.</returns>
		private bool ApplyPorts()
		{
			// Intermediate result flag
			bool bFunctionReturnValue      = true;

			// Internal logic for logging
			bool bActionLogged             = false;

			// Our application nodes
			XmlNodeList nlPorts            = null;

           // Local variables
			string sPortName               = "";
			string sPortNumber             = "";
			string sPortType               = "";
			string sTemp                   = "";

			// Select only the nodes we need
			nlPorts = m_ChangesFile.SelectNodes(
				WFCUHelpers.PrependNamespacePrefix("PortException"), m_nsMgr );

			// Don't do any work unless there are ports to add
			if ( nlPorts.Count > 0 )
			{
				sTemp = WFCUHelpers.GetStringFromResourceID( "AuthPorts", "AuditStrings" );

				// Do each port
				int nCount = 1;
				for( int cnt = 0; cnt < nlPorts.Count; cnt++ )
				{
					// Intradomain logic
					bool bPortSucceeded = true;

					// Grab our data
					sPortNumber = nlPorts[ cnt ].Attributes.GetNamedItem( "portNumber" ).Value;
					sPortType   = nlPorts[ cnt ].Attributes.GetNamedItem( "portType"   ).Value;

					// Make a name so the port shows up decently in the firewall dialog
					sPortName = "Port " + sPortNumber + " " + sPortType;

					// Convert the data that must be used in the addition call
					int nPortNumber = Convert.ToInt32( sPortNumber );
					// Only the exact string "UDP" selects UDP. Any other value, including "udp",
					// is treated as TCP.
					NET_FW_IP_PROTOCOL_ ProtocolType = NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_TCP;

					// Convert protocol to enum
					if ( sPortType == "UDP" )
						ProtocolType = NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_UDP;

					try
					{
						// Check if the port is already there
						INetFwOpenPort portTemp = null;

						// An existing open port with the same number and protocol is only
						// re-enabled. A duplicate node or an already open port adds no second
						// entry and keeps the existing name.
						portTemp = m_FWWrapper.GetOpenPort( nPortNumber, ProtocolType );
						if ( portTemp != null )
							// Port exists, just make sure it's enabled
							portTemp.Enabled = true;
						else
							// Port not present, create it and port-forward
							m_FWWrapper.AddPort( true, false, sPortName,
								nPortNumber, ProtocolType );
					}
					catch( UnauthorizedAccessException e )
					{
						// Common exception
						Trace.WriteLine( "Exception: {0}", e.ToString() );

						// Notify the event manager
						EventMgr.GlobalInstance.RecordEvent( "ERR_FW_ADDPORT_ACCESS",
							WFCUEventType.ERROR, sPortName, sPortNumber, sPortType );

						// Access denial gets its own event ID, separate from the other failures
						// below.
						bPortSucceeded        = false;
						bFunctionReturnValue  = false;
					}
					catch( Exception e )
					{
						// Notify the event manager
						EventMgr.GlobalInstance.RecordEvent( "ERR_FW_ADDPORT",
							WFCUEventType.ERROR, sPortName, sPortNumber, sPortType, e );

						bPortSucceeded        = false;
						bFunctionReturnValue  = false;
					}
					finally
					{
						// Audit entries use the generated name, e.g. "Port 80 TCP".
						if ( bPortSucceeded )
						{
							bActionLogged = true;
							sTemp        += sPortName;

							if ( nCount < nlPorts.Count )
								sTemp    += ", ";

							nCount++;
						}
					}
				}
			}

			// Log the action, if there was one
			if ( bActionLogged )
				EventMgr.GlobalInstance.LogAudit( sTemp );

			return bFunctionReturnValue;
		}

		/// <summary>
		/// Handles ICMP changes.
		/// </summary>
		/// <returns>A flag indicating whether the changes applied successfully.</returns>
		private bool ApplyICMPSettings()
		{
			// Intermediate result flag
			bool bFunctionReturnValue      = true;

			// Internal logic for logging
			bool bActionLogged             = false;

			// Our application nodes
			XmlNodeList nlICMP             = null;

           // Local variables
			string sCmdName                = "";
			string sTemp                   = "";

			// Select only the nodes we need
			nlICMP = m_ChangesFile.SelectNodes(
				WFCUHelpers.PrependNamespacePrefix("ICMPException"), m_nsMgr );
           
			// Don't do any work unless there are cmds to add
			if ( nlICMP.Count > 0 )
			{
				sTemp = WFCUHelpers.GetStringFromResourceID( "AuthICMP", "AuditStrings" );
           
				int nCount = 1;
           
				// Do each command
				for( int cnt = 0; cnt < nlICMP.Count; cnt++ )
				{
					// Intradomain logic
					bool bCmdAddedSuccessfully = true;

					// Grab our data
					sCmdName    = nlICMP[ cnt ].Attributes.GetNamedItem( "command" ).Value;
                   
					try
					{
						// Turn on ICMP command
						m_FWWrapper.SetICMPCommandSetting( sCmdName, true );
					}
					catch( Exception e )
					{
						// Notify the event manager
						EventMgr.GlobalInstance.RecordEvent( "ERR_FW_ADDICMP",
							WFCUEventType.ERROR, sCmdName, e );

						bCmdAddedSuccessfully = false;
						bFunctionReturnValue  = false;
					}
					finally
					{
						// The read-back runs even when the set call threw. Its own exceptions are
						// swallowed so they cannot replace the result already recorded.
						try
						{
							// Make sure the change took
							if ( !m_FWWrapper.GetICMPCommandSetting( sCmdName ) )
							{
								// A set call that returned normally still counts as a failure when
								// the setting reads back as off.
								bCmdAddedSuccessfully = false;
								bFunctionReturnValue  = false;

								// Notify the event manager
								EventMgr.GlobalInstance.RecordEvent( "ERR_FW_ADDICMPTRUE",
									WFCUEventType.ERROR, sCmdName );
							}
						}
						catch ( Exception )
						{
							// Eat the exception
						}

						// Logged only if the set succeeded and the read-back did not report the
						// command as off.
						if ( bCmdAddedSuccessfully )
						{
							bActionLogged = true;
							sTemp        += sCmdName;

							if ( nCount < nlICMP.Count )
								sTemp    += ", ";

							nCount++;
						}
					}
				}
			}

			// Log the action, if there was one
			if ( bActionLogged )
				EventMgr.GlobalInstance.LogAudit( sTemp );

			return bFunctionReturnValue;
		}

	}
}

using System;
using System.DirectoryServices;
using System.Collections;

using System.Xml;
using System.Windows.Forms;

namespace IISHelpers
{
	/// <summary>
	/// One site binding: the site name plus the IP, port and host taken from one binding string. A
	/// site with several bindings yields several wrappers with the same Name.
	/// </summary>
	public class ServerWrapper
	{
		private ServerWrapper(DirectoryEntry de)
		{
			_name = FetchProperty(de, "ServerComment");
		}
		private ServerWrapper(String name)
		{
			_name = name;
		}
		/// <summary>
		/// Bindings have the form IP:port:host. Example: "*:80:" gives IP "*", port 80 and an empty
		/// host.
		/// </summary>
		private static readonly char[] delims = new char[] { ':' };

		private ushort _port;
		public ushort Port
		{
			get
			{
				return _port;
			}
		}
		private string _host = "";
		public string Host
		{
			get
			{
				return _host;
			}
		}
		private string _ip = "";
		public string IP
		{
			get
			{
				return _ip;
			}
		}
		private string _name = "";
		public string Name
		{
			get
			{
				return _name;
			}
		}
		/// <summary>
		/// Throws when the property has no value.
		/// </summary>
		private static string FetchProperty(DirectoryEntry de, string propName)
		{
			return de.Properties[propName].Value.ToString();
		}

		/// 
		/// Entry method. Determines appropriate IIS version running and calls the corresponding model for returning data.
		/// 
		/// 
		public static ServerWrapper[] CreateWrapperArray()
		{
			// Vista and later read applicationHost.config directly. Older systems go through the
			// IIS metabase by way of ADSI.
			SolviTo.WFCU.Utility.WindowsVersionVerifier windowsVersionVerifier = new SolviTo.WFCU.Utility.WindowsVersionVerifier();

			if (windowsVersionVerifier.IsWindowsVistaOrGreater())
			{
				return CreateVistaWrapperArray();
			}

			return CreateWrapperArray(new System.DirectoryServices.DirectoryEntry("IIS://localhost/w3svc"));
		}
		
		/// 
		/// Parses IIS metabase for existing bindings using System.DirectoryServices namcespace's DirectoryEntry class.
		///
		/// Previously, under Windows Server 2008 with IIS 7.0, we would retrieve the bindings
		/// using the DirectoryEntry class above. Starting with Windows Server 2008 R2 (IIS 7.5), this
		/// is no longer possible. See the following posts for more info:
		/// https://blogs.msdn.microsoft.com/rickandy/2010/02/17/using-iis-adsi-provider-programmatically-in-windows-7/
		/// http://forums.iis.net/1/ShowThread.aspx?ThreadID=1626979
		/// 
		/// These sources indicate that the IIS VBScript or Windows Management Instrumentation 
		/// (WMI) interfaces can be used to access the same data since those will still connect to the 
		/// IIS metabase. However, I have used both of those interfaces and neither of them comes close to the
		/// ease of use as the DirectoryEntry class, but the WMI performance is sufficient for a single lookup
		/// such as bindings, it has proven less stable than System.DirectoryServices.DirectoryEntry class
		/// so we will use that here.
		/// 
		/// Note: The DirectoryEntry class CAN be used to query the root element containing the metadata, but
		/// not the actual application metadata. You can query for application metadata, but it computes and then
		/// displays it at the root level.
		/// 
		/// Therefore, use CreateVistaWrapperArray() to retrieve bindings for Windows versions Vista, Win7,
		/// Win Server 2008 & Win Server 2008 R2
		/// 
		/// Returns an array of ServerWrapper objects.
		/// 
		/// 
		/// 
		/// 
		private static ServerWrapper[] CreateWrapperArray(DirectoryEntry rootDE)
		{
			/// Create a collection to store the serwers.
			ArrayList servers = new ArrayList();
			ServerWrapper[] results = new ServerWrapper[0];
			ServerWrapper server = null;

			/// Retrieve the servers.
			String[] bindingTokens;
			foreach (DirectoryEntry de in rootDE.Children)
			{
				// Only web site entries carry ServerBindings, so the other children of w3svc are
				// skipped.
				if (String.Compare(de.SchemaClassName, "IIsWebServer") == 0)
				{
					foreach (String binding in de.Properties["ServerBindings"])
					{
						/// Create a new server.
						server = new ServerWrapper(de);
						bindingTokens = binding.Split(delims);
						server._ip = bindingTokens[0];
						// A binding with fewer than three tokens, or with a port that is not a
						// number from 0 to 65535, throws here.
						server._port = ushort.Parse(bindingTokens[1]);
						server._host = bindingTokens[2];

						/// Add it to the array listing.
						servers.Add(server);
					}
				}
			}

			/// Add the IIS servers found to the response.
			if (servers.Count > 0)
				results = (ServerWrapper[])servers.ToArray(server.GetType());

			// The result is an empty array, never null, when no binding is found.
			return results;
		}

		/// 
		/// Parses the contents of an XML file (IIS applicationHost.config) on the hard drive to retrieve
		/// the bindings listed currently for IIS protocol applications ("http" & "https")
		/// 
		/// 
		private static ServerWrapper[] CreateVistaWrapperArray()
		{
			/// Create a collection to store the servers.
			ArrayList servers = new ArrayList();
			ServerWrapper[] results = new ServerWrapper[0];
			ServerWrapper server = null;

			// Disable Wow64FsRedirection on 64-bit operating systems, in order to 
			// force 32-bit processes to access the requested filesystem directory
			// (metabase in our case) from 
			// the true 64-bit location on disk (default = 32-bit location).
			// It will be reverted right before returning the results.
			IntPtr ppvOldValue = new IntPtr();
			// Redirection is per thread, so the disable, the Load and the revert must run on the
			// same thread. With redirection on, a 32-bit process would read the 32-bit system
			// folder instead.
			if (SolviTo.WFCU.Wow64RedirectionHelper.Is64BitOS())
			{
				SolviTo.WFCU.Wow64RedirectionHelper.Wow64DisableWow64FsRedirection(ref ppvOldValue);
			}

			// Connect to the XML file containing global IIS configuration, and load it to memory
			try
			{
			XmlDocument xmlDoc = new XmlDocument();
			// Determine the system directory in case the Windows installation is on a drive other than C:
			String filename = System.Environment.SystemDirectory + "\\INETSRV\\Config\\applicationHost.config";
            xmlDoc.Load(filename);
			// Configuration always starts beneath configuration/system.applicationHost/sites
			foreach (XmlNode siteNode in xmlDoc.DocumentElement.SelectNodes("system.applicationHost/sites/site"))
			{
				// Every site must have a name attribute, and every binding must have protocol and
				// bindingInformation attributes, or these lookups throw.
				string siteName = siteNode.Attributes["name"].Value;
				foreach (XmlNode bindingNode in siteNode.SelectNodes("bindings/binding"))
				{
					XmlAttribute binding = bindingNode.Attributes["bindingInformation"];
					XmlAttribute protocol = bindingNode.Attributes["protocol"];
					// Other protocols use other bindingInformation formats, so only http and https
					// are split into IP, port and host.
					if (protocol.Value == "http" || protocol.Value == "https")
					{
						string bindingInformationString = binding.Value;

						// Create a new server.
						server = new ServerWrapper(siteName);
						// The IP part may itself contain colons, so port and host are taken from the end.
						int hostSep = bindingInformationString.LastIndexOf(':');
						int portSep = bindingInformationString.LastIndexOf(':', hostSep - 1);
						server._ip = bindingInformationString.Substring(0, portSep);
						server._port = ushort.Parse(bindingInformationString.Substring(portSep + 1, hostSep - portSep - 1));
						server._host = bindingInformationString.Substring(hostSep + 1);

						/// Add it to the array listing.
						servers.Add(server);
					}
				}
			}
			
			/// Add the IIS servers found to the response.
			if (servers.Count > 0)
				results = (ServerWrapper[])servers.ToArray(server.GetType());

			}
			finally
			{
			// Revert back to Wow64 Filesystem Redirection if we had to turn it off for 64-bit OS before.
			if (SolviTo.WFCU.Wow64RedirectionHelper.Is64BitOS())
			{
				// ppvOldValue holds the value returned by the disable call and must be passed back
				// unchanged.
				SolviTo.WFCU.Wow64RedirectionHelper.Wow64RevertWow64FsRedirection(ppvOldValue);
			}
			}
			return results;
		}
	}
}

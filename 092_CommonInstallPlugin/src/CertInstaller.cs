/*
 * Installs each .cer file under the setup folder's Redist\Cert into the local machine
 * TrustedPublisher store and logs each file's outcome through the setup callback. The constructor
 * sets the shared store and callback. EnsureRACerInstalledInTrustedPublisherStore then opens the
 * store and walks the files.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using IFenlevioSetup;

namespace CommonInstallPlugin
{
	class CertInstaller
	{
		#region ==== Fields ====
		private static string strStoreName = "TrustedPublisher";
		private static string strCertPath = @"\Redist\Cert";
		#endregion

		/// <summary>
		/// Static, so each new instance replaces the store and callback that every instance uses.
		/// </summary>
		private static X509Store oStore;
		private static IFenlevioSetupCallback iCallBack;

		#region ==== Constructor ====
		public CertInstaller(IFenlevioSetupCallback iFenlevioCallBack)
		{
			oStore = new X509Store(strStoreName, StoreLocation.LocalMachine);
			iCallBack = iFenlevioCallBack;
		}
		#endregion

		#region ==== Public Methods ====
		public bool EnsureRACerInstalledInTrustedPublisherStore()
		{
			oStore.Open(OpenFlags.ReadWrite);

			// find the package content path.
			string strCertFilesPath = GetPackagePath();
			// A missing folder throws here, outside the per-file try, so the exception reaches the
			// caller.
			string[] certficateFiles = Directory.GetFiles(strCertFilesPath, "*.cer");
			foreach (string strCert in certficateFiles)
			{
				try
				{
					X509Certificate2 cert = new X509Certificate2(strCert);
				    if (oStore.Certificates.Contains(cert) == false)
					{
						oStore.Add(cert);
						WriteToLog(strCert, " install successful.");
					}
					else
					{
						WriteToLog(strCert, " already exists.");
					}
				}
				catch
				{
					// A failure on one file is logged and the loop goes on, so the method returns
					// true either way.
					WriteToLog(strCert, " install failed.");
				}
			}

			return true;
		}
		#endregion

		#region ==== Private Methods ====
		private string GetPackagePath()
		{
			string strSetupRootPath = Directory.GetCurrentDirectory();
			// Plain concatenation, where the leading backslash supplies the separator: C:\Setup
			// becomes C:\Setup\Redist\Cert.
			strSetupRootPath += strCertPath;
			return strSetupRootPath;
		}

		private void WriteToLog(params object[] obj)
		{
			if (iCallBack != null)
			{
				//log to the the log file
				StringBuilder buffer = new StringBuilder("[CertificatesSetupPlugin]: ");
				// Parts are joined with no separator, so callers put the leading space in the
				// suffix.
				foreach (object o in obj)
				{
					buffer.Append(o);
				}
				iCallBack.WriteToLog(buffer.ToString());
			}
		}
		#endregion

	}
}

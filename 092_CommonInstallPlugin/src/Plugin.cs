/*
 * Entry point the setup calls for each stage. It keeps the stage, callback and product in static
 * fields, and only in the pre-install stage runs the certificate install between two log lines.
 */
using IFenlevioSetup;


namespace CommonInstallPlugin
{
	public class Plugin
	{
		public static IFenlevioSetupStage PluginStage;
		public static IFenlevioSetupCallback PluginCallback;
		public static IFenlevioSetupProduct PluginProduct;

		public bool PerformFenlevioSetupAction(IFenlevioSetupStage pStage, IFenlevioSetupCallback pCallback, IFenlevioSetupProduct pProduct)
		{
			// Set before logging, since WriteToLog reads PluginCallback.
			PluginStage = pStage;
			PluginCallback = pCallback;
			PluginProduct = pProduct;
			if (pStage.IsStage_PreInstall())
			{
				WriteToLog("PreInstall stage starts.");
				CertInstaller certInstall = new CertInstaller(pCallback);
				certInstall.EnsureRACerInstalledInTrustedPublisherStore();
				WriteToLog("PreInstall stage ends.");
			}

			return true;
		}


		private void WriteToLog(string message)
		{
			PluginCallback.WriteToLog("[CertificatesSetupPlugin]:\t" + message);
		}

	}
}

/*
 * Sends converter messages to the host shell. Text goes to the status bar and output window
 * through the IAcfOutput service taken from the shared service provider. Error tasks go to the
 * singleton error list. The container's ServiceProvider must be set before construction, or the
 * constructor throws.
 */
using System;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.DotNet.Util;
using ZalveLia.Acf.Core.Rights;

namespace ZalveLia.MLConverter
{
    public class ShellOutput
    {
        public ShellOutput()
        {
            if (ServiceProvider == null)
            {
                throw new InvalidOperationException("ServiceProvider must be initialized first.");
            }
        }

        private static IServiceProvider ServiceProvider => Singleton<ServiceProviderContainer>.Instance.ServiceProvider;

        public void PrintToOutput(string message, bool show = false)
        {
            var acfOutput = ServiceProvider.GetService(typeof(IAcfOutput)) as IAcfOutput;
            if (acfOutput == null)
            {
                throw new InvalidOperationException("IAcfOutput service is unavailable.");
            }
            acfOutput.WriteToStatusBar(message);
            // The show flag fills both trailing arguments.
            acfOutput.PrintToOutputWindow(message, show, show);
        }

        public void PrintToErrorList(ReferenceDataErrorTask data)
        {
            Singleton<ErrorListHelper>.Instance.ErrorListProvider.Tasks.Add(data);
        }
    }
}

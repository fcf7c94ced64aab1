/*
 * Runs a converter engine through an Init, Start and Shutdown cycle. Init stores the parameters in
 * a process-wide singleton, points the conversion report at a CSV in the configured directory,
 * attaches the report loggers to the event source supplied for IReportGenerator, and initializes
 * the element name mapping. Start starts that mapping and logs where the report will be written.
 * Shutdown closes every attached logger, shuts down both mapping singletons and clears the stored
 * parameters, which is what lets Init run again.
 */
using System;
using ZalveLia.MLConverter.Mapping;
using Microsoft.Build.Framework;
using System.Collections.Generic;
using ZalveLia.DotNet.Util;
using ZalveLia.Acf.Core.Rights;
using System.IO;
using ZalveLia.MLConverter.Globalization;

namespace ZalveLia.MLConverter
{
    public class ConversionLoader:IMlConverterEngine
    {
        private readonly List<ILogger> loggers = new List<ILogger>();

        private readonly ResourceReport resourceReport = new ResourceReport{ Verbosity = LoggerVerbosity.Normal};
        private readonly ConversionReport conversionReport = new ConversionReport{ Verbosity = LoggerVerbosity.Normal };
        public const string ConversionReportName = "ConversionReport.csv";
        private readonly ReportToErrorWindow reportToErrorWindow = new ReportToErrorWindow{ Verbosity = LoggerVerbosity.Quiet};
        private readonly ReportToOutputWindow reportToOutputWindow = new ReportToOutputWindow{ Verbosity = LoggerVerbosity.Detailed };
        /// <summary>
        /// Initiates the engine.
        /// </summary>
        /// <param name="parameters">Initial parameters.</param>
        public void Init(IMlConverterParameter parameters)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }

            // The stored parameter doubles as the initialized flag: it is non-null from Init until
            // Shutdown resets it, so a second Init without Shutdown throws.
            if (Singleton<ParameterProvider>.Instance.Parameter != null)
            {
                throw new InvalidOperationException("ConversionLoader.Shutdown must be called before calling ConversionLoader.Init");
            }
            // Parameter must be init before Init ServiceProvider
            Singleton<ParameterProvider>.Instance.Parameter = parameters;
            // A report directory "out" yields "out" plus the separator plus
            // "ConversionReport.csv".
            string path = parameters.ConversionReportDirectoryPath;
            // Initiates conversion report path.
            conversionReport.Parameters = Path.Combine(path, ConversionReportName);
            // Get a report service from dependency injection.
            IEventSource service = Singleton<ServiceProviderContainer>.Instance.ServiceProvider.GetService(typeof(IReportGenerator)) as IEventSource;
            // Also initialize the reprot to output and error window
            reportToOutputWindow.Initialize(service);
            reportToErrorWindow.Initialize(service);
            conversionReport.Initialize(service);

            // The resource report is only subscribed and added to the list when this flag is set,
            // so without it Shutdown never reaches that logger.
            if (Singleton<ParameterProvider>.Instance.Parameter.GenerateReportResourceUsage)
            {
                resourceReport.Initialize(service);
                loggers.Add(resourceReport);
            }

            loggers.Add(reportToOutputWindow);
            loggers.Add(reportToErrorWindow);
            loggers.Add(conversionReport);

            Singleton<ZalveLia.MLConverter.Mapping.ElementNameMapping>.Instance.Init(parameters);
        }

        /// <summary>
        /// Starts the engine.
        /// </summary>
        public void Start()
        {
            Singleton<ZalveLia.MLConverter.Mapping.ElementNameMapping>.Instance.Start();

            // Show the location of the conversion report.
            var location = ConversionReportResource.ConversionReportLocation + GetConversionReportFullPath();
            Report.GetReporter().LogMessageEvent(new BuildMessageEventArgs(location, null, ConversionReportResource.ConversionReportLocation, MessageImportance.Low));
        }

        /// <summary>
        /// Shuts the engine down. Must be called after Init.
        /// </summary>
        public void Shutdown()
        {
			// Loggers shut down in the order they were added: the resource report (if present),
			// then output window, error window and conversion report.
			foreach (ILogger logger in loggers)
			{
				logger.Shutdown();
			}
			// Clearing the list keeps a repeated Shutdown from closing the same loggers twice, and
			// lets the next Init add them again.
			loggers.Clear();
            Singleton<ZalveLia.MLConverter.Mapping.ElementNameMapping>.Instance.Shutdown();
			Singleton<ZalveLia.MLConverter.Mapping.Mapping>.Instance.Shutdown();
            Singleton<ParameterProvider>.Instance.Parameter = null;
        }

        /// <summary>
        /// Returns the CSV path assigned in Init.
        /// </summary>
        private string GetConversionReportFullPath()
        {
            if (conversionReport != null)
            {
                return conversionReport.Parameters;
            }

            return string.Empty;
        }
    }
}

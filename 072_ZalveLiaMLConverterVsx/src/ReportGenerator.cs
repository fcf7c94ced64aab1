using Microsoft.Build.Framework;

namespace ZalveLia.MLConverter.Vsx
{
    /// <summary>
    /// The package's IReportGenerator service: the converter logs its events here and the
    /// loggers that the conversion engine attaches (output window, error list, CSV reports) receive
    /// them as from an MSBuild event source.
    /// </summary>
    public class ReportGenerator : IReportGenerator, IEventSource
    {
        public event BuildMessageEventHandler MessageRaised;
        public event BuildErrorEventHandler ErrorRaised;
        public event BuildWarningEventHandler WarningRaised;
        public event BuildStartedEventHandler BuildStarted;
        public event BuildFinishedEventHandler BuildFinished;
        public event ProjectStartedEventHandler ProjectStarted;
        public event ProjectFinishedEventHandler ProjectFinished;
        public event TargetStartedEventHandler TargetStarted;
        public event TargetFinishedEventHandler TargetFinished;
        public event TaskStartedEventHandler TaskStarted;
        public event TaskFinishedEventHandler TaskFinished;
        public event CustomBuildEventHandler CustomEventRaised;
        public event BuildStatusEventHandler StatusEventRaised;
        public event AnyEventHandler AnyEventRaised;

        public void LogConversionStartedEvent(ProjectStartedEventArgs e)
        {
            ProjectStarted?.Invoke(this, e);
            AnyEventRaised?.Invoke(this, e);
        }

        public void LogConversionFinishedEvent(ProjectFinishedEventArgs e)
        {
            ProjectFinished?.Invoke(this, e);
            AnyEventRaised?.Invoke(this, e);
        }

        public void LogErrorEvent(BuildErrorEventArgs e)
        {
            ErrorRaised?.Invoke(this, e);
            AnyEventRaised?.Invoke(this, e);
        }

        public void LogWarningEvent(BuildWarningEventArgs e)
        {
            WarningRaised?.Invoke(this, e);
            AnyEventRaised?.Invoke(this, e);
        }

        public void LogMessageEvent(BuildMessageEventArgs e)
        {
            MessageRaised?.Invoke(this, e);
            AnyEventRaised?.Invoke(this, e);
        }

        public void LogCustomEvent(CustomBuildEventArgs e)
        {
            CustomEventRaised?.Invoke(this, e);
            AnyEventRaised?.Invoke(this, e);
        }
    }
}

/*
 * Controls the FactoryTalk Activation Service through the service control manager and runs
 * lmreread.exe against the local license server, limiting how often rereads happen. Reread and the
 * inactivity timer both go through RationedReread. It runs a reread at once if a minute has passed
 * since the last one; otherwise it arms a one-shot 60 s timer, and calls made while that timer is
 * pending are dropped, so a burst collapses into one deferred reread. LazyReread only restarts the
 * 5000 ms inactivity timer, whose handler takes the same rationed path. Service start and stop
 * failures are traced, not thrown.
 */
using System;
using System.Reflection;
using System.IO;
using System.ServiceProcess;
using System.Threading;

namespace TorvaZa.FactoryTalk.FTActivationBoost
{
	/// <summary>
	/// This class is to provide control of the Flexera license manager
	/// </summary>

	internal class FlexControl : IFlexControl
	{
		private ITrace tracer;
		private Broadcast broadcast;

		private InactivityTimer inactivityTimer;
        private const string FTAServiceName = "FactoryTalk Activation Service";

		private bool refreshPending;
		private Timer refreshTimer;
		private TimerCallback timerDelegate;
        private DateTime lastRefresh;

        /// <summary>
        /// In minutes, compared with the time since lastRefresh. lastRefresh starts at
        /// DateTime.MinValue, so the first call always rereads at once.
        /// </summary>
        private int refreshInterval = 1; // ratelimit to once per minute
        /// <summary>
        /// Milliseconds before a deferred reread fires. Example: a call 20 s after a reread
        /// schedules one 60 s later, which is 80 s after the previous reread.
        /// </summary>
        private int timerRefreshInterval = 60000;

		private object lockObj = new object();

		public FlexControl(ITrace tracer, Broadcast broadcast)
		{
			this.tracer = tracer;
			this.broadcast = broadcast;

			timerDelegate = new TimerCallback(TimerRefresh);
			refreshTimer = new Timer(timerDelegate, null, Timeout.Infinite, Timeout.Infinite);

			inactivityTimer = new InactivityTimer(5000, LazyRereadHandler, tracer);
		}

		private void Start(ServiceController sc)
		{
			try
			{
				sc.Start();
			}
			catch (Exception e)
			{
				// ServiceController reports SCM failures as an exception wrapping the Win32 error,
				// so the inner message carries the actual cause.
				var msg = (e.InnerException != null) ? e.InnerException.Message : e.Message;
				tracer.Trace("FlexControl.Start exception: {0}", msg);
			}
		}

		public void Start()
		{
			// We want to use the SCM to start the service.
			tracer.Trace("FlexControl.Start starting lmgrd via SCM");
			using (var sc = new ServiceController(FTAServiceName))
			{
				Start(sc);
			}
		}

		private void Stop(ServiceController sc)
		{
			try
			{
				sc.Stop();
			}
			catch (Exception e)
			{
				var msg = (e.InnerException != null) ? e.InnerException.Message : e.Message;
				tracer.Trace("FlexControl.Stop exception: {0}", msg);
			}
		}

		public void Stop()
		{
			inactivityTimer.Stop();
			// We want to use the SCM to stop the service.
			tracer.Trace("FlexControl.Stop starting lmgrd via SCM");
			using (var sc = new ServiceController(FTAServiceName))
			{
				Stop(sc);
			}
		}

		public void Restart()
		{
			inactivityTimer.Stop();
			tracer.Trace("FlexControl.Restart called");
			using (var sc = new ServiceController(FTAServiceName))
			{
				Stop(sc);
				// Blocks until the service reports Stopped, because Start fails while the service
				// is still stopping.
				sc.WaitForStatus(ServiceControllerStatus.Stopped);
				Start(sc);
			}
		}

		public void Reread()
		{
			RationedReread();
		}

		public void LazyReread()
		{
			inactivityTimer.Reset();
		}

		private void LazyRereadHandler(object sender, EventArgs e)
		{
			RationedReread();
		}

		private string GetFullFilePath(string exeName)
		{
			var exe = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // Looks for the executable next to this assembly first, then falls back to the parent
            // folder without checking that the file exists there.
            if (!File.Exists(Path.Combine(exe, exeName)))
                exe = Directory.GetParent(exe).ToString();

			exe = Path.Combine(exe, exeName);

			tracer.Trace(exe);

			return exe;
		}

		public void ImmediateReread()
		{
			string lmrereadExe;
			string options;

			lmrereadExe = GetFullFilePath("lmreread.exe");
			options = "-c @localhost -vendor flexsvr";

			var runner = new Runner();
			var output = "";

			try
			{
                // Sent before the run starts, so it has already gone out even if lmreread then
                // fails.
                broadcast.RereadStarted();
                runner.Run(lmrereadExe, options, 5000, out output);
			}
			catch (Exception e)
			{
				tracer.Trace("Error shelling lmreread: {0}", e.Message);
			}

			tracer.Trace(output);
		}

		private void RationedReread()
		{
			// if we've already got a timer pending, do nothing
			tracer.Trace("FlexControl.RationedReread [min:sec] since last refresh: {0}:{1:D2}", 
				DateTime.Now.Subtract(lastRefresh).Minutes,
				DateTime.Now.Subtract(lastRefresh).Seconds);

			if (! refreshPending)
			{
				// if its been a while since the last refresh, refresh now
				if (DateTime.Now.Subtract(lastRefresh) >= TimeSpan.FromMinutes(refreshInterval))
				{
					lock (lockObj)
					{
						// Stamping the time before the reread means a slow or failing reread still
						// counts toward the one-minute limit.
						lastRefresh = DateTime.Now;
					}

					try
					{
						tracer.Trace("FlexControl.RationedReread calling Reread");
						ImmediateReread();
					}
					catch(Exception e)
					{
						tracer.Trace("FlexControl.RationedReread caught exception: " + e.Message);
					}
				}
				else
				{
					// schedule a refresh after the limiting interval
					if (! refreshPending)
					{
						lock (lockObj)
						{
							refreshPending = true;
							// One-shot: the period is Infinite, so each deferral fires once and
							// has to be re-armed by a later call.
							refreshTimer.Change(timerRefreshInterval, Timeout.Infinite);
						}
					}
				}
			}
		}

		private void TimerRefresh(object stateInfo)
		{
			try
			{
				if (refreshPending)
				{
					tracer.Trace("FlexControl.TimerRefresh calling Reread");
					tracer.Trace("FlexControl.TimerRefresh seconds since last refresh: " + DateTime.Now.Subtract(lastRefresh).Seconds);

					ImmediateReread();
				}
			}
			catch(Exception e)
			{
				tracer.Trace("FlexControl.TimerRefresh caught exception: " + e.Message);
			}
			finally
			{
				// Runs even when the reread throws, so the pending flag is always cleared and
				// later calls can schedule again. The new timestamp restarts the one-minute
				// window.
				lock (lockObj)
				{
					refreshPending = false;
					lastRefresh = DateTime.Now;
				}
			}
		}

	}
}
